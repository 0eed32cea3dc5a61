/*
 * Copies communication link settings between the PanelSim kernel and a .lkp profile file, one
 * section per link named by its 1-based number ("1", "2", …) and one per sub-link named "link-sub"
 * ("2-3"). CreateLkpFile and the reset-all path of ResetlkpFile write every link through
 * SetLinkParam. A single-link or single-sub-link reset writes only that link or sub-link's
 * section. SetKenelParam reads the file back into the kernel. Ethernet and COM links use different
 * key sets and kernel parameter indexes. The writers (ResetEthernet, ResetSubEthernet, ResetCOM,
 * ResetSubCOM) and the reader must keep the same key-to-index pairs, or values land in the wrong
 * kernel slot on reload.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace PanelExpress
{
	/// <summary>
	/// Adds no instance fields of its own; every method works on the kernel through PanelSim and on
	/// a file path the caller passes in.
	/// </summary>
	public class LinkParameter : PEVistaStyleForm
	{
		// Kind of project file OpenPE3File reports: the current format, or an older (e3) one.
		public enum LINK_FILE_TYPE { LINK_BACK_eD = 0, LINK_FRONT_e3 = 1 }

		// Sub-link .lkp keys and their kernel parameter indexes, as ResetSubEthernet writes them;
		// ResetSubCOM writes the first two.
		static readonly string[] s_subLinkKeys = { "Communication", "Show Error Message", "Timeout", "Command Delay", "Network", "Priority" };
		/// <summary>
		/// Index k here pairs with index k in s_subLinkKeys, so both arrays must keep the same
		/// length and order.
		/// </summary>
		static readonly int[] s_subLinkParas = { 2, 3, 7, 8, 9, 10 };

		public LinkParameter()
		{
		}

		/// <summary>
		/// Returns the new .lkp path after filling it from the current kernel values, or null when
		/// Profile could not create the file, in which case nothing is written.
		/// </summary>
		public string CreateLkpFile(string pe3Path)
		{
			string lkpPath = Profile.CreateFile(pe3Path, "", ".lkp", Properties.Resources.SYS_LKP_VERSION);

			if( lkpPath != null )
			{
                SetLinkParam( lkpPath );
            }

			return lkpPath;
		}

		/// <summary>
		/// subLink 2 targets one sub-link and 0 or 1 the whole link; for Ethernet rows any other
		/// value does nothing. The kernel is reset before the file is written so the file receives
		/// the reset values, not the old ones.
		/// </summary>
		public void ResetlkpFile( bool isResetAll, int rowIndex, int subRowIndex, int subLink, bool isEthernet, string lkpPath)
		{			
			if( isResetAll )
			{
                // Both indexes -1 is the reset-all call; every link and sub-link section is then
                // rewritten from the kernel.
                PanelSim.psResetLinkPara(-1,-1);
				SetLinkParam( lkpPath );
			}
			else
			{
				if( isEthernet )
				{					
					if( subLink == 2 )
					{												
						PanelSim.psResetLinkPara( rowIndex,subRowIndex );
                        ResetSubEthernet(lkpPath, rowIndex, subRowIndex);
					}
					else if( subLink == 1 || subLink == 0 )
					{
						PanelSim.psResetLinkPara( rowIndex,-1 );
						ResetEthernet( lkpPath,rowIndex );
					}
				}
				else
				{
					// For COM rows this reset runs before the subLink check, so it happens for any
					// subLink value. For 0 or 1 the whole link is then reset again with -1.
					PanelSim.psResetLinkPara( rowIndex,subRowIndex );

					if( subLink == 2 )
					{
						ResetSubCOM( lkpPath,rowIndex,subRowIndex );
					}
					else if( subLink == 1 || subLink == 0 )
					{
                        PanelSim.psResetLinkPara(rowIndex, -1);
						ResetCOM( lkpPath,rowIndex );
					}
				}
			}
		}

		/// <summary>
		/// Pushes each stored value into the kernel by link row. A key that is absent or empty
		/// leaves that kernel value unchanged. A non-numeric value makes Convert.ToInt32 throw a
		/// FormatException, stopping the load partway.
		/// </summary>
		public void SetKenelParam( string lkpPath )
		{
			string Param;

			int totalLinkNum = PanelSim.psGetTotalLinks();

			for( int rowIndex = 0; rowIndex < totalLinkNum; rowIndex++ )
			{
                if (PanelSim.psIsEthernet(rowIndex))
				{					
					// Sections are 1-based: kernel row 0 is read from section "1".
					string linkSectionNum = System.Convert.ToString( rowIndex + 1 );


					Param = Profile.GetString( linkSectionNum, "Link Port", lkpPath );

                    if (Param.Length > 0)
					{
						// Ethernet kernel indexes do not follow key order ("Link Port" is 1, "IP
						// Address" is 0). They must match ResetEthernet.
						PanelSim.psSetLinkPara(rowIndex, 1, System.Convert.ToInt32(Param));
					}

                    Param = Profile.GetString(linkSectionNum, "IP Address", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 0, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Port", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 3, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Source Port", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 2, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Command Delay", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 4, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Retry Count", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 5, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Timeout", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 6, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Note Address", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 8, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Communication", lkpPath);

                    if (Param.Length > 0)
                    {
                        // Stored as 0/1; the int goes to bool, so "0" disables and any other
                        // number enables the link itself (sub-link index -1).
                        PanelSim.psEnableLink(rowIndex, -1, System.Convert.ToBoolean(System.Convert.ToInt32(Param)));
                    }
				}
				else
				{
					string linkSectionNum = System.Convert.ToString( rowIndex + 1 );
			
					Param = Profile.GetString( linkSectionNum, "Link Port", lkpPath );
					
                    if (Param.Length > 0)
                    {
                        // COM "Link Port" is 1-based in the file and 0-based in the kernel: file
                        // "1" becomes kernel 0. ResetCOM adds the 1 back on write.
                        PanelSim.psSetLinkPara(rowIndex, 0, System.Convert.ToInt32(Param) - 1);
                    }

                    Param = Profile.GetString(linkSectionNum, "Panel Address", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 1, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "PLC Address", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 2, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Baud Rate", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 3, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Data Bits", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 4, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Parity", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 5, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Stop Bits", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 6, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Command Delay", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 7, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Retry Count", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 8, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Timeout", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psSetLinkPara(rowIndex, 9, System.Convert.ToInt32(Param));
                    }

                    Param = Profile.GetString(linkSectionNum, "Communication", lkpPath);

                    if (Param.Length > 0)
                    {
                        PanelSim.psEnableLink(rowIndex, -1, System.Convert.ToBoolean(System.Convert.ToInt32(Param)));
                    }		
				}

				// Sub-links read back the keys their writers store: ResetSubEthernet all six,
				// ResetSubCOM the first two. Row 1, sub-row 2 gives section "2-3".
				int subLinkKeyCount = PanelSim.psIsEthernet(rowIndex) ? s_subLinkKeys.Length : 2;
				int subLinkTotalNum = PanelSim.psGetTotalSubLinks(rowIndex);

				for (int subRowIndex = 0; subRowIndex < subLinkTotalNum; subRowIndex++)
				{
					string subLinkSectionNum = System.Convert.ToString(rowIndex + 1) + "-" + System.Convert.ToString(subRowIndex + 1);

					// For COM rows k stops at 1, so only kernel sub-link parameters 2 and 3 are
					// restored.
					for (int k = 0; k < subLinkKeyCount; k++)
					{
						Param = Profile.GetString(subLinkSectionNum, s_subLinkKeys[k], lkpPath);

						if (Param.Length > 0)
						{
							// Unlike the link-level flag, sub-link "Communication" is passed as a
							// plain integer to index 2, not converted to bool.
							PanelSim.psSetSubLinkPara(rowIndex, subRowIndex, s_subLinkParas[k], System.Convert.ToInt32(Param));
						}
					}
				}
			}
		}

		/// <summary>
		/// Overwrites every link section, and through the Reset* helpers every sub-link section,
		/// with the kernel's current values.
		/// </summary>
		private void SetLinkParam( string filePath )
		{
			int totalLinkNum = PanelSim.psGetTotalLinks();

			for( int rowIndex = 0; rowIndex < totalLinkNum; rowIndex++ )
			{
                if (PanelSim.psIsEthernet(rowIndex))
				{
					ResetEthernet( filePath, rowIndex );
				}
				else
				{
					ResetCOM( filePath,rowIndex );
				}
			}
		}

		/// <summary>
		/// Writes the nine Ethernet keys SetKenelParam reads, then each sub-link. The file order of
		/// keys does not matter because reading is by name.
		/// </summary>
		private void ResetEthernet( string filePath, int rowIndex )
		{
			string linkSectionNum = System.Convert.ToString( rowIndex + 1 );

            Profile.SetValue(linkSectionNum, "Link Port", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 1)), filePath);
            Profile.SetValue(linkSectionNum, "IP Address", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex,0)), filePath);
            Profile.SetValue(linkSectionNum, "Port", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 3)), filePath);
            Profile.SetValue(linkSectionNum, "Command Delay", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 4)), filePath);
            Profile.SetValue(linkSectionNum, "Retry Count", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 5)), filePath);
            Profile.SetValue(linkSectionNum, "Timeout", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 6)), filePath);
            Profile.SetValue(linkSectionNum, "Note Address", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 8)), filePath);
            // The enabled flag is stored as 0 or 1 so SetKenelParam can parse it back with
            // ToInt32.
            Profile.SetValue(linkSectionNum, "Communication", System.Convert.ToString(System.Convert.ToInt32(PanelSim.psIsLinkEnabled(rowIndex, -1))), filePath);
            Profile.SetValue(linkSectionNum, "Source Port", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 2)), filePath);

			int totalSubLinkNum = PanelSim.psGetTotalSubLinks(rowIndex);

            if (totalSubLinkNum > 0)
            {
                for (int subLinkRowIndex = 0; subLinkRowIndex < totalSubLinkNum; subLinkRowIndex++)
                {
                    ResetSubEthernet(filePath, rowIndex, subLinkRowIndex);
                }
            }
		}

		/// <summary>
		/// Writes all six keys listed in s_subLinkKeys with their matching kernel indexes; adding a
		/// key here needs the same entry in both static arrays to be read back.
		/// </summary>
		private void ResetSubEthernet( string filePath,int rowIndex,int subRowIndex )
		{
			string subLinkSection = System.Convert.ToString( rowIndex+1 ) + "-" + System.Convert.ToString( subRowIndex+1 );	

            Profile.SetValue(subLinkSection, "Communication", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 2)), filePath);
            Profile.SetValue(subLinkSection, "Show Error Message", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 3)), filePath);
            Profile.SetValue(subLinkSection, "Timeout", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 7)), filePath);
            Profile.SetValue(subLinkSection, "Command Delay", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 8)), filePath);
            Profile.SetValue(subLinkSection, "Network", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 9)), filePath);
            Profile.SetValue(subLinkSection, "Priority", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 10)), filePath);			
		}

		/// <summary>
		/// Writes the eleven COM keys SetKenelParam reads, then the two keys of each sub-link.
		/// </summary>
		private void ResetCOM( string filePath,int rowIndex )
		{
			string linkSectionNum = System.Convert.ToString( rowIndex+1 );	

            // Kernel port 0 is saved as "1"; see the matching -1 in SetKenelParam.
            Profile.SetValue(linkSectionNum, "Link Port", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 0) + 1), filePath);
            Profile.SetValue(linkSectionNum, "Panel Address", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 1)), filePath);
            Profile.SetValue(linkSectionNum, "PLC Address", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 2)), filePath);
            Profile.SetValue(linkSectionNum, "Baud Rate", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex,3)), filePath);
            Profile.SetValue(linkSectionNum, "Data Bits", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex,4)), filePath);
            Profile.SetValue(linkSectionNum, "Parity", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 5)), filePath);
            Profile.SetValue(linkSectionNum, "Stop Bits", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 6)), filePath);
            Profile.SetValue(linkSectionNum, "Command Delay", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 7)), filePath);
            Profile.SetValue(linkSectionNum, "Retry Count", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 8)), filePath);
            Profile.SetValue(linkSectionNum, "Timeout", System.Convert.ToString(PanelSim.psGetLinkPara(rowIndex, 9)), filePath);
            Profile.SetValue(linkSectionNum, "Communication", System.Convert.ToString(System.Convert.ToInt32(PanelSim.psIsLinkEnabled(rowIndex, -1))), filePath);

			int totalSubLinkNum = PanelSim.psGetTotalSubLinks( rowIndex );

			if( totalSubLinkNum > 0 )
			{							
				for( int subLinkRowIndex = 0; subLinkRowIndex < totalSubLinkNum; subLinkRowIndex++ )
				{
					ResetSubCOM( filePath,rowIndex,subLinkRowIndex );					
				}
			}
		}

		/// <summary>
		/// Only the first two sub-link keys; SetKenelParam reads just these for non-Ethernet rows.
		/// </summary>
		private void ResetSubCOM( string filePath,int rowIndex,int subRowIndex )
		{
			string subLinkSection = System.Convert.ToString( rowIndex + 1) + "-" + System.Convert.ToString( subRowIndex + 1 );

            Profile.SetValue(subLinkSection, "Communication", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 2)), filePath);    
            Profile.SetValue(subLinkSection, "Show Error Message", System.Convert.ToString(PanelSim.psGetSubLinkPara(rowIndex, subRowIndex, 3)), filePath);		
		}
	}
}
