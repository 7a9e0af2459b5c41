/*
 * Rewrites SDK keys into platform plugin files under Application.dataPath. Each read method
 * streams a file line by line and replaces any line that contains a key marker with a newly built
 * line holding the new value. saveFile then overwrites the same path with the rebuilt text.
 * AndriodConfig also encodes shareimg as PNG into the Android drawable folder. The files must
 * already exist, because reading comes before writing.
 */
using System.IO;
using UnityEngine;

public class SDKUtil {

	public static void AndriodConfig(Texture2D shareimg, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret,string orientationStr)
	{
		// 更新 AndroidManifest.xml
		string manifestPath = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
		// The reader closes the manifest before saveFile reopens it with FileMode.Create, which
		// truncates the file.
		string context = readAndriodFile(manifestPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, orientationStr);
		saveFile(manifestPath, context);

		// EncodeToPNG needs a readable texture. A null shareimg skips the image and only logs an
		// error.
		if (shareimg != null) {
			string imgpath = Application.dataPath + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg";
			BinaryWriter writer = new BinaryWriter (new FileStream (imgpath, FileMode.Create));
			writer.Write (shareimg.EncodeToPNG ());
			writer.Flush ();
			writer.Close ();
			Debug.Log ("commit succuss");
		} else {
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
	}

	public static void IOSConfig(string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
	{
		// 更新 MyParameters.h 配置文件
		string parameterPath = Application.dataPath + "/Plugins/iOS/MyParameters.h";
		string ioscontext = readIOSFile(parameterPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey);
		saveFile(parameterPath, ioscontext);
	}


	public static string readAndriodFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret,string orientationStr)
	{
		StreamReader sr = File.OpenText(path);
		string line;
		string allText = string.Empty;
		
		while ((line = sr.ReadLine()) != null) {
			// Matching is by substring, so a whole meta-data line that mentions the key is
			// replaced. This drops the line's indentation and any other attributes on it.
			if (line.Contains("UMENG_APPKEY") && line.Contains("meta-data")) {
				line = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\""+ umengAppKey + "\"/>";
			}
			if (line.Contains("weixinAppID") && line.Contains("meta-data")) {
				line = "<meta-data android:name=\"weixinAppID\" android:value=\""+ weixinAppId + "\"/>";
			}
			if (line.Contains("weixinAppSecret") && line.Contains("meta-data")) {
				line = "<meta-data android:name=\"weixinAppSecret\" android:value=\""+ weixinAppSecret + "\"/>";
			}
			// The QQ lines are replaced only when the value is not null. Unlike the iOS method, an
			// empty string is still written here.
			if (line.Contains("qqAppID") && line.Contains("meta-data") && qqAppId != null ) {
				line = "<meta-data android:name=\"qqAppID\" android:value=\""+ qqAppId + "\"/>";
			}
			if (line.Contains("qqAppSecret") && line.Contains("meta-data") && qqAppSecret != null ) {
				line = "<meta-data android:name=\"qqAppSecret\" android:value=\""+ qqAppSecret + "\"/>";
			}

			// A line containing android:screenOrientation becomes that attribute alone. For
			// example, "AutoRotation" becomes landscape, and a value with neither keyword is
			// written unchanged. orientationStr is reassigned, and the check is case-sensitive, so
			// a later match keeps the already mapped lowercase value.
			if(line.Contains("android:screenOrientation"))
			{
				if(orientationStr.Contains("Landscape")||orientationStr.Contains("AutoRotation"))
				{
					orientationStr="landscape";
				}
				if(orientationStr.Contains("Portrait"))
				{
					orientationStr="portrait";
				}
				line="android:screenOrientation=\""+orientationStr+"\"";
			}
			// Every line, changed or not, gets "\n" appended, so the output has LF endings and a
			// trailing newline.
			allText=allText+line+"\n";
		}
		
		sr.Close();
		
		sr.Dispose();
		return allText;
	}


	public static string readIOSFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
	{
		string allText = string.Empty;
		StreamReader sr = File.OpenText(path);
		string line;
		
		while ((line = sr.ReadLine()) != null) {
			// The iOS replacements skip null or empty values and keep the existing line. Each
			// marker includes the asterisk of the NSString pointer declaration.
			if (line.Contains("*umengAppKey") && umengAppKey != null && umengAppKey != string.Empty) {
				line = "NSString *umengAppKey = @\"" + umengAppKey + "\";";
			}
			if (line.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty) {
				line = "NSString *weixinAppId = @\"" + weixinAppId + "\";";
			}
			if (line.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty) {
				line = "NSString *weixinAppSecret = @\"" + weixinAppSecret + "\";";
			}
			if (line.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty) {
				line = "NSString *qqAppId = @\"" + qqAppId + "\";";
			}
			if (line.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty) {
				line = "NSString *qqAppSecret = @\"" + qqAppSecret + "\";";
			}
			if (line.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty) {
				line = "NSString *shareTitle = @\"" + shareTitle + "\";";
			}
			if (line.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty) {
				line = "NSString *shareUrl = @\"" + shareUrl + "\";";
			}
			// Both the marker and the written name use adsMogokey with a lowercase k, unlike the
			// parameter adsMogoKey.
			if (line.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty) {
				line = "NSString *adsMogokey = @\"" + adsMogoKey + "\";";
			}
			allText = allText + line + "\n";
		}
		
		sr.Close();
		sr.Dispose();
		
		return allText;
	}

	public static void saveFile(string path, string text)
	{
		// FileMode.Create truncates an existing file or creates a new one, and StreamWriter writes
		// with its default UTF-8 encoding.
		StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
		writer.Write(text);
		writer.Flush();
		writer.Close();
	}
}
