namespace HP_LCM940ADVSet
{
    using System;
    using System.Windows.Forms;
    public partial class LCM940ADVSet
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
