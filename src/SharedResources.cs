/*
 * Holds state and helpers shared across the messenger's forms: static controls and tables, user
 * settings read from a per-user registry key, and one HTTP gateway to the server API. The setting
 * properties re-read the registry on every access. SendRequestToServer returns a DataSet or a
 * string depending on the operation name, so callers must cast the result to match the operation
 * they requested.
 */
using System;
using System.Data;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace CalneTro
{


	class SharedResources
	{

		#region Start SharedResources

		#region Declaration
		public static string SecretWord = "YOUR_SECRET_WORD";
        public static MyRichTextBoxEditor.MyRichTextBox myChatBoxShared = new MyRichTextBoxEditor.MyRichTextBox();
        public static MyRichTextBoxEditor.MyRichTextBox myChatBoxSendSMSShared = new MyRichTextBoxEditor.MyRichTextBox();
		public static TreeView tvShared;
		/// <summary>
		/// Comma-separated entries, each an embedded image resource name and the typed token it
		/// replaces, split by a tilde. Several tokens share one image, so a lookup from image back
		/// to token is not unique.
		/// </summary>
		public static string emotionChar = @"Images.Smilies.0.gif~:),Images.Smilies.0.gif~:-),Images.Smilies.1.gif~;),Images.Smilies.1.gif~;-),Images.Smilies.2.gif~:(,Images.Smilies.2.gif~:-(,Images.Smilies.3.gif~;(,Images.Smilies.3.gif~;-(,Images.Smilies.4.gif~:|,Images.Smilies.4.gif~:-|,Images.Smilies.5.gif~:D,Images.Smilies.5.gif~:-D,Images.Smilies.5.gif~:d,Images.Smilies.5.gif~:-d,Images.Smilies.6.gif~:P,Images.Smilies.6.gif~:-P,Images.Smilies.6.gif~:p,Images.Smilies.6.gif~:-p,Images.Smilies.7.gif~:X,Images.Smilies.7.gif~:-X,Images.Smilies.7.gif~:x,Images.Smilies.7.gif~:-x,Images.Smilies.8.gif~(^),Images.Smilies.9.gif~(6),Images.Smilies.10.gif~:/,Images.Smilies.10.gif~:-/,Images.Smilies.11.gif~:&,Images.Smilies.12.gif~(Y),Images.Smilies.13.gif~8),Images.Smilies.13.gif~8-),Images.Smilies.14.gif~:O,Images.Smilies.14.gif~:-O,Images.Smilies.14.gif~:o,Images.Smilies.14.gif~:-o,Images.Smilies.16.gif~(F),Images.Smilies.17.gif~(K),Images.Smilies.18.gif~(L),Images.Smilies.19.gif~(S),Images.Smilies.20.gif~:$,Images.Smilies.21.gif~(G),Images.Smilies.22.gif~(R),Images.Smilies.23.gif~:S,Images.Smilies.23.gif~:-S,Images.Smilies.24.gif~(E),Images.Smilies.25.gif~(#),Images.Smilies.26.gif~(I),Images.Smilies.27.gif~(A),Images.Smilies.28.gif~(*),Images.Smilies.8.gif~(SO),Images.Smilies.17.gif~:*,Images.Smilies.17.gif~:-*";
		public static ContextMenuStrip contextMenuContactsShared;
		public static DataTable dtUserCred;
		public static DataTable dtGroupShared;
		/// <summary>
		/// CreateSubKey opens the key or creates it, so the getters below can read it right away.
		/// Because this runs at type initialization, a registry failure surfaces as a
		/// TypeInitializationException on first use of the class.
		/// </summary>
		public static RegistryKey galtatraRegKey = Registry.CurrentUser.CreateSubKey("Software\\CalneTro");
		/// <summary>
		/// Windows starts the programs listed under this Run key at user logon. CreateSubKey opens
		/// the key writable.
		/// </summary>
		public static RegistryKey runAtStartupKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
		public static int SMS_Max_Length = 445;
		public static string RemainingQuota;

		public static bool PLAYSOUND
		{
			get
			{
				// A missing value means true. A stored value must read "True" or "False",
				// otherwise Convert.ToBoolean throws a FormatException.
				return ((galtatraRegKey.GetValue("PlaySound") == null) || Convert.ToBoolean(galtatraRegKey.GetValue("PlaySound").ToString()));
			}
		}

		/// <summary>
		/// expand all or expand default
		/// </summary>
		public static bool EXPANDALL
		{
			get
			{
				return ((galtatraRegKey.GetValue("ExpandAll") == null || Convert.ToBoolean(galtatraRegKey.GetValue("ExpandAll").ToString())));
			}
		}

		/// <summary>
		/// press enter to send SMS
		/// </summary>
		public static string SENDMESSAGE
		{
			get
			{
				// The stored string is returned unchecked. "send" is used only when no value
				// exists.
				if (galtatraRegKey.GetValue("PressingEnterInMessageBox") != null)
				{
					return galtatraRegKey.GetValue("PressingEnterInMessageBox").ToString();
				}
				else
				{
					return "send";
				}
			}
		}

		public static string MINIMIZEWINDOW
		{
			get
			{
				if (galtatraRegKey.GetValue("MinimizeWindow") != null)
				{
					return galtatraRegKey.GetValue("MinimizeWindow").ToString();
				}
				else
				{
					return "minimize";
				}
			}
		}

		public static string SOUNDFILEPATH
		{
			get
			{
				if (galtatraRegKey.GetValue("SoundFilePath") != null)
				{
					return galtatraRegKey.GetValue("SoundFilePath").ToString();
				}
				else
				{
					return "C:\\WINDOWS\\media\\notify.wav";
				}
			}
		}

		public static string WebURL = "http://www.messenger-service.example/";
		public static string APIURL = "https://www.messenger-service.example/api/CalneTro.aspx";

		public static decimal MessengerVersion = 1.2M;
		#endregion


		public static object SendRequestToServer(string opt, string paramString)
		{
			Uri apiURL = new Uri(APIURL);
#pragma warning disable IDE0017
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(apiURL);
#pragma warning restore IDE0017
			webRequest.Credentials = CredentialCache.DefaultCredentials;
			webRequest.Method = "POST";

			// ASCIIEncoding turns every non-ASCII character into '?', so "a=é" is sent as "a=?".
			// Non-ASCII text must therefore already be URL-encoded in paramString.
			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] bytes = encoding.GetBytes(paramString.Trim());
			webRequest.ContentType = "application/x-www-form-urlencoded";
			// ContentLength has to be set before GetRequestStream is called.
			webRequest.ContentLength = bytes.Length;
			Stream requestStream = webRequest.GetRequestStream();
			requestStream.Write(bytes, 0, bytes.Length);
			requestStream.Close();
			// GetResponse throws a WebException on network failure or on a non-success status.
			// Nothing here catches it, so it reaches the caller.
			HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse();

			DataSet ds;
			// These three operations are parsed as XML into tables. Every other opt, including an
			// unknown one, takes the text path below.
			if (opt == "signin" || opt == "reply" || opt == "sendsms")
			{
				ds = new DataSet();
				ds.ReadXml(httpWebResponse.GetResponseStream());
				httpWebResponse.Close();
				return ds;
			}

			//other API
#pragma warning disable IDE0063, IDE0017
			using (Stream responseStream = httpWebResponse.GetResponseStream())
			using (StreamReader reader = new StreamReader(responseStream, Encoding.UTF8))
			{
				// The whole body is decoded as UTF-8 and returned as a string.
				string strResponse = reader.ReadToEnd();
				reader.Close();
				httpWebResponse.Close();
				return strResponse;
			}
#pragma warning restore IDE0063, IDE0017
		}
		
		#endregion End SharedResources
	}
}
