using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace HP_LCM940
{
    /// <summary>
    /// Borderless main window: CloseForm draws its title bar, and the LCM940 page is built into
    /// the panel below it.
    /// </summary>
    public class MainForm : Form
    {
        System.ComponentModel.ComponentResourceManager resources;
        public CommonClass.CloseForm TitleBar;
        public FlowLayoutPanel flowLayoutPanel1;
        public Panel panel1;
        public Displaymodule.LCM960Display LM940device;
        public LCM940 LCM940Page;

        /// <summary>
        /// The port is the first argument, else the first port the system names, else the
        /// connection group keeps its own text.
        /// </summary>
        public MainForm(string[] args)
        {
            resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.FormBorderStyle = FormBorderStyle.None;
            this.ClientSize = new Size(776, 566);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "IXVEVO LCM Display";
            TitleBar = new CommonClass.CloseForm(this, resources);

            flowLayoutPanel1 = new FlowLayoutPanel();
            flowLayoutPanel1.Location = new Point(0, 30);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(776, 536);
            panel1 = new Panel();
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(776, 534);
            flowLayoutPanel1.Controls.Add(panel1);
            this.Controls.Add(flowLayoutPanel1);

            LM940device = new Displaymodule.LCM960Display();
            LCM940Page = new LCM940(LM940device, panel1, flowLayoutPanel1, resources);

            string[] ports = args.Length > 0 ? args : SerialPort.GetPortNames();
            if (ports.Length > 0)
                LCM940Page.ConnectSet.ComPort.Text = ports[0];
        }
    }
}
