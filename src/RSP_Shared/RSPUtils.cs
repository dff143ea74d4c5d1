/*
 * Static helpers shared by the player code: picking an unused temp file name, reading a stream to
 * its end, opening a link in the default browser, filtering stations by language and content tags,
 * classifying a station URL and naming the running Windows version. WindowWrapper lets a raw
 * window handle be passed wherever WinForms expects an IWin32Window owner.
 * GetStationUrlInformation and GetURLType decide which playback route WMPWrapper takes for a URL.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using RSP_Shared.Lists;

namespace RSP_Shared
{
	public static class RSPUtils
	{
		/// <summary>
		/// Draws numbers from 0 to 9999999 until a name that doesn't exist yet is found, and
		/// returns that name without creating the file.
		/// </summary>
		public static string GetRandomTempFile()
		{
			Random RandomNo = new Random();
			string Root = Path.GetTempPath();
			string NewFile = string.Format("{0}\\TempFile{1}.dat", Root, RandomNo.Next(10000000));
			while (File.Exists(NewFile))
			{
				NewFile = string.Format("{0}\\TempFile{1}.dat", Root, RandomNo.Next(10000000));
			}
			return NewFile;
		}
		
		/// <summary>
		/// Copies the stream from its current position in 1024-byte chunks until Read returns 0,
		/// then returns all bytes read as one array; an empty stream yields an empty array.
		/// </summary>
		public static byte[] GetStreamBytes(Stream OrgStream)
		{
			byte[] OutPutBytes = new byte[1024];
			MemoryStream ms = new MemoryStream();
			while (true)
			{
				int Count = OrgStream.Read(OutPutBytes, 0, 1024);
				if (Count == 0)
				{
					break;
				}
				else
				{
					ms.Write(OutPutBytes, 0, Count);
				}
			}
			return ms.ToArray();
		}
		
		/// <summary>
		/// Any exception from Process.Start, not just a missing browser, ends in the message box,
		/// which carries the link so the user can open it by hand.
		/// </summary>
		public static void StartWebPage(string SiteLink)
		{
			try
			{
				Process.Start(SiteLink);
			}
			catch
			{
				string Title = "Failed to open web page";
				string Message = "Failed to open the web page, this may be because you dont have a default browser installed. If you want you can manually open the url: " +
					SiteLink;
				MessageBox.Show(Message, Title);
			}
		}
		
		/// <summary>
		/// A station passes unless it has tags of a kind and shares none of them with a non-empty
		/// search list of that kind. A station without language tags passes the language check, and
		/// an empty LangTags or ContentTags never rejects. Example: station tags {3 language, 7
		/// content}, LangTags {5}: no language match and LangTags has one entry, so the result is
		/// false.
		/// </summary>
		public static bool ShouldShowStation(ref List<short> StationTags, ref List<short> ContentTags, ref List<short> LangTags, ref TagsList OrgTagList)
		{
			bool Found = false;
			int CountLang = 0;
			int CountType = 0;
			for (int i = 0; i < StationTags.Count; i++)
			{
				TagsList.eTagType Type = OrgTagList.GetItemType(StationTags[i]);
				switch (Type)
				{
					case TagsList.eTagType.Content:
						CountType++;
						break;
					case TagsList.eTagType.Language:
						CountLang++;
						break;
				}
			}
			if (CountLang > 0)
			{
				//Lang
				for (int i = 0; i < LangTags.Count; i++)
				{
					for (int c = 0; c < StationTags.Count; c++)
					{
						if (StationTags[c]==LangTags[i])
						{
							Found = true;
							break;
						}
						
					}
				}
				if (!Found)
				{
					//When not found, and the lang that need to be found is more then zero, then exit from this station. because this one did not match our language searches.
					if (LangTags.Count > 0)
					{
						return false;
					}
				}
			}
			if (CountType > 0)
			{
				//Contant
				Found = false;
				for (int i = 0; i < ContentTags.Count; i++)
				{
					for (int c = 0; c < StationTags.Count; c++)
					{
						if (StationTags[c]==ContentTags[i])
						{
							Found = true;
							break;
						}
						
					}
				}
				if (!Found)
				{
					//When not found, and the content that need to be found is more then zero, then exit from this station. because this one did not match our content searches.
					if (ContentTags.Count > 0)
					{
						return false;
					}
				}
			}
			return true;
		}
		
		public static stStationURL GetStationUrlInformation(string URL)
		{
			stStationURL st = new stStationURL();
			st.URLType = GetURLType(URL);
			st.URL = URL;
			return st;
		}
		
		/// <summary>
		/// Null or empty gives ERROR, any URL ending in ".pls" in any case gives WinAmp, any other
		/// URL longer than one character gives WindowsMediaPlayer. A single-character URL such as
		/// "a" stays ERROR.
		/// </summary>
		private static eStationURLType GetURLType(string URL)
		{
			if (string.IsNullOrEmpty(URL))
			{
				return eStationURLType.ERROR;
			}
			eStationURLType Urltype = eStationURLType.ERROR;
			if (URL.ToLower().EndsWith(".pls"))
			{
				Urltype = eStationURLType.WinAmp;
			}
			else if (URL.Length > 1)
			{
				Urltype = eStationURLType.WindowsMediaPlayer;
			}
			return Urltype;
		}
		
		public static string GetMachineOS()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				if (Environment.OSVersion.Version.Major <= 4)
				{
					return string.Format("Windows NT {0}", Environment.OSVersion.Version.ToString());
				}
				else if (Environment.OSVersion.Version.Major == 5)
				{
					if (Environment.OSVersion.Version.Minor == 0)
					{
						return string.Format("   {0}", Environment.OSVersion.Version.ToString());
					}
					else
					{
						return string.Format("Windows XP {0}", Environment.OSVersion.Version.ToString());
					}
				}
			}
			else if (Environment.OSVersion.Platform == PlatformID.Win32Windows)
			{
				if (Environment.OSVersion.Version.Major >= 4)
				{
					if (Environment.OSVersion.Version.Minor == 0)
					{
						return string.Format("Windows 95 {0}", Environment.OSVersion.Version.ToString());
					}
					else if (Environment.OSVersion.Version.Minor < 90)
					{
						return string.Format("Windows 98 {0}", Environment.OSVersion.Version.ToString());
					}
					else
					{
						return string.Format("Windows Millenim Edition {0}", Environment.OSVersion.Version.ToString());
					}
				}
			}
			// Reached for every version not matched above, including Win32NT with a major version
			// of 6 or more.
			return Environment.OSVersion.ToString();
		}
	}
	
	public class WindowWrapper : IWin32Window
	{
		private IntPtr _hwnd;
		
		public WindowWrapper(IntPtr handle)
		{
			_hwnd = handle;
		}
		public IntPtr Handle
		{
			get
			{
				return _hwnd;
			}
		}
	}
}
