using System.Data;
using System.Windows.Forms;
using System.Drawing;


namespace Velsatro.Data
{
    /// <summary>
    /// Each call builds a new form, so repeated calls open separate windows.
    /// </summary>
    public static class DisplayData
    {
        /// <summary>
        /// Show is non-modal, so this returns at once and the caller's thread must run a message
        /// loop for the window to stay responsive.
        /// </summary>
        public static void ShowData(DataSet data_set)
        {
            //create a TabController with a Dock Style of fill.
            TabControl tab_controller = new TabControl();
            // Fill docking makes the tabs resize with the form instead of keeping a fixed size.
            tab_controller.Dock = DockStyle.Fill;
            //create a Form that is centeres on the primary monitor with a size equal to 800x600
            Form display_form = new Form();
            display_form.Size = new System.Drawing.Size(800, 600);
            // CenterScreen only takes effect because it is set before Show is called.
            display_form.StartPosition = FormStartPosition.CenterScreen;
            // check to see if the submitted data has any inted availbe.
            if (data_set != null)
            {
                //foreach table in dataset populate a DataGrid element in the tab controller.
                foreach (DataTable table in data_set.Tables)
                {
                    // A DataSet with no tables still reaches Show, so the window opens with an
                    // empty tab control rather than an error.
                    tab_controller.TabPages.Add(MakeDisplayTab(table));
                }
                //add tab controller to the form.
                display_form.Controls.Add(tab_controller);
                //display the form.
                display_form.Show();
            }
            else
            {
                //if submitted data is null show a message and exit
                MessageBox.Show("Submitted data is equal to 'NULL'", "Velsatro.Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same layout as the DataSet overload, but always one tab; a null table shows an error box
        /// and no window is created.
        /// </summary>
        public static void ShowData(DataTable data_table)
        {
            //create a TabController with a Dock Style of fill.
            TabControl tab_controller = new TabControl();
            tab_controller.Dock = DockStyle.Fill;
            //create a Form that is centeres on the primary monitor with a size equal to 800x600
            Form display_form = new Form();
            display_form.Size = new System.Drawing.Size(800, 600);
            display_form.StartPosition = FormStartPosition.CenterScreen;
            // check to see if the submitted data has any information availbe.
            if (data_table != null)
            {
                //making a table display tab.
                tab_controller.TabPages.Add(MakeDisplayTab(data_table));
                //add tab controller to the form.
                display_form.Controls.Add(tab_controller);
                //display the form.
                display_form.Show();
            }
            else
            {
                //if submitted data is null show a message and exit
                MessageBox.Show("Submitted data is equal to 'NULL'", "Velsatro.Data.DisplayData", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //method used to populate a DataGrid with a table
        private static TabPage MakeDisplayTab(DataTable table)
        {
            //create a data grid and fill the control and make it easy to read, set it as read only and set it underyling 
            //data table.
            DataGridView table_display = new DataGridView()
            {
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells,
                AutoSize = true,
                RowHeadersVisible = false,
                ReadOnly = true,
                AllowUserToAddRows = false,
                DataSource = table,
            };
            //create a new tabe to display the DataGrid.
            TabPage display_tab = new TabPage(table.TableName);
            //add DataGrid to the Tabe.
            display_tab.Controls.Add(table_display);
            //return the tab.
            return display_tab;
        }
    }
}
