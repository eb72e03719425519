/*
 * Keeps the connection, command-set and welcome-message objects it is given, and owns a component
 * container that InitializeComponent replaces with a new one.
 */
namespace Jalvirix_LD220FILE
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public class LD220FILE
	{
		private System.ComponentModel.IContainer components;
		private CommonClass.ConnectionSetting ConnectSet;
		private Jalvirix_LD220CMDSet.LD220CMDSet CommandSetting;
		private Jalvirix_LD220WELMSG.LD220WELMSG WelcomeMessage;

		/// <summary>
		/// Stores the three references without null checks, and creates the container so components
		/// is set even if InitializeComponent is never called.
		/// </summary>
		public LD220FILE(CommonClass.ConnectionSetting pConnectSet , Jalvirix_LD220CMDSet.LD220CMDSet pCommandSetting , Jalvirix_LD220WELMSG.LD220WELMSG pWelcomeMessage)
		{
			ConnectSet = pConnectSet;
			CommandSetting = pCommandSetting;
			WelcomeMessage = pWelcomeMessage;

			components = new System.ComponentModel.Container();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
