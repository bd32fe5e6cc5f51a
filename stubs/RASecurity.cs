// Stand-in for the maker's RASecurity library, which is not to be had: only Common.GetFileVersion,
// which the form calls, reading a file's version with FileVersionInfo.
using System;
using System.Diagnostics;

namespace RASecurity
{
	public class Common
	{
		/// <summary>
		/// Puts the four parts of the file's version into major..revision; on failure they are left
		/// as they are and errMsg says why.
		/// </summary>
		public static void GetFileVersion(string path, ref string major, ref string minor, ref string build, ref string revision, ref string errMsg)
		{
			try
			{
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path);
				major = fvi.FileMajorPart.ToString();
				minor = fvi.FileMinorPart.ToString();
				build = fvi.FileBuildPart.ToString();
				revision = fvi.FilePrivatePart.ToString();
				errMsg = "";
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
			}
		}
	}
}
