/*
 * Predefined Windows registry root key handles, typed as UIntPtr for native registry calls.
 */
using System;

namespace PanelExpress
{
	public static class RegHive
	{
		public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr) 0x80000002;
		public static UIntPtr HKEY_CURRENT_USER  = (UIntPtr) 0x80000001;
	}
}
