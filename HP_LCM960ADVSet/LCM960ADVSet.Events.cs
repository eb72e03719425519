using System;
using System.Windows.Forms;

namespace HP_LCM960ADVSet
{
	public partial class LCM960ADVSet
	{
		private void AddItem_Click(object sender, System.EventArgs e)
		{
			// Only rows above 46 have a Delete button; the first of them that is hidden is shown
			// again for a new entry.
			for (int i = 47; i < 128; i++)
			{
				if (DeleteButton[i].Visible == false)
				{
					CodepageName1[i].Visible = true;
					CodepageName2[i].Visible = true;
					DeleteButton[i].Visible = true;
					break;
				}
			}
		}
	}
}
