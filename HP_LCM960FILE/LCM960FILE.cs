/*
 * Looks up a one-byte code-page ID for the LCM960 display from the display's code-page list, using
 * the settings passed to the constructor. If the firmware version is below 158000, it searches the
 * list entries by name. Otherwise it uses the font selector's selected index to pick an entry.
 */
using System;
using CommonClass;
using HP_LCM960BASESet;
using HP_LCM960ADVSet;


namespace HP_LCM960FILE
{
	public class LCM960FILE
	{
		#region Controls & Variiable
		private System.ComponentModel.IContainer components;
		
		private ConnectionSetting ConnectSet;
		private LCM960BASESet BasicSetting;
		private LCM960ADVSet AdvancedSetting;

        private Displaymodule.LCM960Display LCM960device;
        #endregion

		#region Initialization
		//建構
        public LCM960FILE(Displaymodule.LCM960Display device, ConnectionSetting pConnectSet, LCM960BASESet pBasicSetting, LCM960ADVSet pAdvancedSetting)
		{
            LCM960device = device;
			ConnectSet = pConnectSet;
			BasicSetting = pBasicSetting;
			AdvancedSetting = pAdvancedSetting;

			components = new System.ComponentModel.Container();
		}

		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion


		#region Others Function

        public int CheckCodepageList(string SelectCodePageName)
		{
			// Convert.ToUInt32 throws if the firmware text is not a number.
			if( Convert.ToUInt32(BasicSetting.Firmversion.Text)<158000 )
			{

				if(0 < LCM960device.codepagelistdata.Count)
				{
					int i = 0;
					do
					{
						// Each entry holds its ID in byte 0, followed by an ASCII name that ends
						// at a 0x0D byte.
						byte[] cmd = LCM960device.codepagelistdata[i];
						int j=0;
						int k;
						int cmdlen;

						j = 1;
						k = 0;
						for(cmdlen=cmd.Length;j<cmdlen;j++)
						if(cmd[j]==0X0D)
						{
							k=j;
							break;
						}

						// The selected name only has to contain the entry's name, not equal it.
						if(SelectCodePageName.Contains( System.Text.Encoding.ASCII.GetString(cmd, 1, k) ))
						{
							return cmd[0];
						}

						i++;
					}while(i<LCM960device.codepagelistdata.Count);
				}
			}
			else if( 0 <= BasicSetting.Ifont.SelectedIndex && BasicSetting.Ifont.SelectedIndex < LCM960device.codepagelistdata.Count )
				return	LCM960device.codepagelistdata[BasicSetting.Ifont.SelectedIndex][0];

			// Reached when no entry matches or the selected index is out of range.
			return 0;
		}
		#endregion
	}
}
