/*
 * Reads registry values from a chosen 32-bit or 64-bit view of a hive through advapi32 calls, and
 * tests whether an uninstall entry matches a fixed display name. Every GetRegKey overload funnels
 * into the four-argument GetRegKey64, which opens the key, reads one value into a text buffer and
 * closes the handle in a finally block. QueryKey tests a handle the caller already opened, while
 * CheckIsSoftWareInstalled makes a similar test through the managed RegistryKey API. SubKeyName
 * and SoftwareName are public mutable statics shared by the two-argument overloads and both
 * checks, so reassigning them changes every later call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using PanelExpress;

namespace ObriNix
{
	/// <summary>
	/// http://www.pinvoke.net/default.aspx/advapi32.regqueryvalueex
	/// http://www.infoworld.com/d/developer-world/using-cnet-access-windows-registry-402
	/// </summary>
	public static class RegistryWOW6432
	{

		/// <summary>
		/// Returns 0 on success; hKey is a UIntPtr so a hive handle value can be passed directly.
		/// </summary>
		[DllImport("Advapi32.dll")]
		public static extern int RegOpenKeyEx(
						UIntPtr hKey,
						string lpSubKey,
						uint ulOptions,
						int samDesired,
						out IntPtr phkResult);

		[DllImport("Advapi32.dll")]
		public static extern uint RegCloseKey(IntPtr hKey);

		/// <summary>
		/// lpData is a StringBuilder, so the value is marshalled back as text; lpcbData carries the
		/// buffer size in bytes.
		/// </summary>
		[DllImport("advapi32.dll")]
		public static extern int RegQueryValueEx(
		   IntPtr hKey,
		   string lpValueName,
		   int lpReserved,
		   ref uint lpType,
		   System.Text.StringBuilder lpData,
		   ref uint lpcbData
		);


		[DllImport("advapi32.dll", SetLastError = true)]
		public extern static Int32 RegQueryInfoKey(IntPtr hkey, StringBuilder lpClass, ref UInt32 lpcbClass, IntPtr lpReserved, out UInt32 lpcSubKeys, out UInt32 lpcbMaxSubKeyLen, out UInt32 lpcbMaxClassLen, out UInt32 lpcValues, out UInt32 lpcbMaxValueNameLen, out UInt32 lpcbMaxValueLen, out UInt32 lpcbSecurityDescriptor, out Int64 lpftLastWriteTime);

		[DllImport("advapi32.dll")]
		public extern static Int32 RegEnumKeyEx(IntPtr hkey, UInt32 index, StringBuilder lpName, ref UInt32 lpcbName, IntPtr reserved, IntPtr lpClass, IntPtr lpcClass, out Int64 lpftLastWriteTime);


		[DllImport("Advapi32.dll")]
		public extern static int RegEnumValue(IntPtr hKey, uint dwIndex, StringBuilder lpValueName, ref uint lpcbValueName,
			IntPtr lpReserved, IntPtr lpType, StringBuilder lpData, IntPtr lpcbData);

		/// <summary>
		/// Default key path for the two-argument overloads and for CheckIsSoftWareInstalled.
		/// </summary>
		public static string SubKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\DWG TrueView 2014";
		public static string SoftwareName = @"Autodesk DWG TrueView 2014";


		/// <summary>
		/// Selects the 64-bit registry view for a caller-supplied key path.
		/// </summary>
		public static string GetRegKey64(UIntPtr inHive, String inKeyName, string inPropertyName)
		{
			return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_64Key, inPropertyName);
		}
		public static string GetRegKey64(UIntPtr inHive, String inPropertyName)
		{
			return GetRegKey64(inHive, SubKeyName, RegSAM.WOW64_64Key, inPropertyName);
		}
		/// <summary>
		/// Despite the name, the four-argument GetRegKey64 serves both views, because the view
		/// comes only from the RegSAM flag passed here.
		/// </summary>
		public static string GetRegKey32(UIntPtr inHive, String inKeyName, string inPropertyName)
		{
			return GetRegKey64(inHive, inKeyName, RegSAM.WOW64_32Key, inPropertyName);
		}
		public static string GetRegKey32(UIntPtr inHive, String inPropertyName)
		{
			return GetRegKey64(inHive, SubKeyName, RegSAM.WOW64_32Key, inPropertyName);
		}

		/* Key=HKEY_LOCAL_MACHINE\SOFTWARE\MYKEY, InName=MyName */
		public static string GetRegKey64(UIntPtr inHive, String inKeyName, RegSAM in32or64key, string inPropertyName)
		{

			IntPtr hkey = IntPtr.Zero;
			try
			{
				// The access mask ORs query rights, the view flag and subkey enumeration into one
				// int.
				int result = RegOpenKeyEx(
								inHive,
								inKeyName,
								0,
								(int)RegSAM.QueryValue | (int)in32or64key | (int)RegSAM.EnumerateSubKeys,// ritorna Bad File Descriptor senza EnumerateSubKeys
								out hkey);

				// Any non-zero code, such as a missing key or denied access, becomes null instead
				// of an exception, so callers must check for null.
				if (result != 0)
				{
					return null;
				}

				// lpType receives the value's type but is never inspected; the data is always read
				// as text.
				uint lpType = 0;
				uint lpcbData = 1024;
				StringBuilder valueBuffer = new StringBuilder(1024); /* må være stor nok til å holde værdien */

				RegQueryValueEx(
					hkey,
					inPropertyName,
					0,
					ref lpType,
					valueBuffer,
					ref lpcbData);

				return valueBuffer.ToString();
			}
			finally
			{
				// Releases the handle on the null return and on exceptions alike; the guard skips
				// the close when no handle was written.
				if (hkey != IntPtr.Zero)
					RegCloseKey(hkey);
			}

		}


		/// <summary>
		/// The handle belongs to the caller and is not closed here.
		/// </summary>
		public static bool QueryKey(IntPtr hKey, string displayName)
		{

			StringBuilder sbClass = new StringBuilder(255);
			UInt32 uiSizeClassName = (uint)sbClass.Capacity + 1;

			UInt32 uiSubKeys, uiSubKeyMaxSize, uiSubKeyMaxClassSize, uiSubKeyMaxValueCount, uiSubKeyValueMaxSize, uiMaxValueLen, uiKeyValueSecDesSize;

			Int64 ftLastWriteTime;

			RegQueryInfoKey(hKey, sbClass, ref uiSizeClassName, IntPtr.Zero, out uiSubKeys, out uiSubKeyMaxSize,
									   out uiSubKeyMaxClassSize, out uiSubKeyMaxValueCount, out uiSubKeyValueMaxSize,
									   out uiMaxValueLen, out uiKeyValueSecDesSize, out ftLastWriteTime);

			// A key with any subkeys is rejected before any value is read.
			if (uiSubKeys != 0)
			{
				return false;
			}

			// This variable fills the lpcValues slot, so it holds the key's value count; a key
			// with no values skips the read.
			if (uiSubKeyMaxValueCount > 0)
			{
				uint lpType = 1;
				StringBuilder valueBuffer = new StringBuilder(1024); /* må være stor nok til å holde værdien */
				uint lpcbData = 1023;

				// A match needs return code 0 and an exact, case-sensitive string equality with
				// SoftwareName.
				if (RegQueryValueEx(
					hKey,
					displayName,
					0,
					ref lpType,
					valueBuffer,
					ref lpcbData) == 0 && valueBuffer.ToString() == SoftwareName)
					return true;
			}
			return false;
		}



		/// <summary>
		/// Any hive other than HKEY_CURRENT_USER maps to LocalMachine, and any flag other than
		/// WOW64_64Key maps to the 32-bit view.
		/// </summary>
		public static bool CheckIsSoftWareInstalled(UIntPtr inHive, RegSAM in32or64key, string inPropertyName)
		{
			// advapi32 exists only on Windows: the managed registry opens the same view of the key
			// (Mono emulates it), and, as QueryKey does, a key with subkeys is not the entry.
			using (RegistryKey hkey = RegistryKey.OpenBaseKey(inHive == RegHive.HKEY_CURRENT_USER ? RegistryHive.CurrentUser : RegistryHive.LocalMachine,
				in32or64key == RegSAM.WOW64_64Key ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(SubKeyName))
			{
				// A missing subkey gives false, and a value that is not a string yields null from
				// the as cast, so it never matches.
				return hkey != null && hkey.SubKeyCount == 0 && hkey.GetValue(inPropertyName) as string == SoftwareName;
			}
		}

	}

}
