NSString *umengAppKey = @"YOUR_UMENG_APPKEY";
NSString *weixinAppId = @"YOUR_WEIXIN_APPID";
NSString *weixinAppSecret = @"YOUR_WEIXIN_APPSECRET";
NSString *qqAppId = @"YOUR_QQ_APPID";
NSString *qqAppSecret = @"YOUR_QQ_APPSECRET";
NSString *shareTitle = @"分享标题";
NSString *shareUrl = @"http://www.baidu.com";
NSString *adsMogokey = @"YOUR_ADSMOGO_KEY";
