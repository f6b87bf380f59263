/*
 * Builds the plugin's tab page: a read-only status text box and a status viewer stacked at the
 * top, and a read-only grid filling the rest for the table of environment variables. The three
 * Update methods only assign the text, the state or the data source to whichever control they are
 * given. The delegate types match their signatures, so the methods can be passed as method groups,
 * for example to Control.Invoke.
 */
using System.Data;
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.PluginLibrary;
using CatChecker.UserInterface.Main;

namespace CatChecker.PluginEnvironment
{
    /// <summary>
    /// tab des plugins: status-text, status und tabelle der umgebungsvariablen
    /// </summary>
    public class ui : UserControl, IPluginControl
    {
        private TextBox txtEnvironmentStatus = new TextBox { ReadOnly = true, Dock = DockStyle.Top };
        private StateViewer stvEnvironmentStatus = new StateViewer { Dock = DockStyle.Top };
        private DataGridView dgvEnvironment = new DataGridView { ReadOnly = true, Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public delegate void UpdateTextHandler(TextBox textBox, string text);
        public delegate void UpdateStateviewHandler(StateViewer stateViewer, StateViewer.state state);
        public delegate void UpdateDataGridViewHandler(DataGridView dataGridView, DataTable dataTable);

        public ui()
        {
            // Docking follows the order of this collection: the Fill grid at index 0 is laid out
            // last, so it takes only the space left over. The text box, added last, is laid out
            // first and sits topmost, with the status viewer below it.
            Controls.AddRange(new Control[] { dgvEnvironment, stvEnvironmentStatus, txtEnvironmentStatus });
        }

        public ICallback myPlugin { get; set; }
        public XMLConfParser conf { get; set; }
        public mainDialog parentContainer { get; set; }

        public TextBox getTxtEnvironmentStatus() { return txtEnvironmentStatus; }
        public StateViewer getStvEnvironmentStatus() { return stvEnvironmentStatus; }
        public DataGridView getDgvEnvironment() { return dgvEnvironment; }

        /// <summary>
        /// text der textbox setzen
        /// </summary>
        public void UpdateControl(TextBox textBox, string text)
        {
            textBox.Text = text;
        }

        /// <summary>
        /// status der statusanzeige setzen
        /// </summary>
        public void UpdateStateviewer(StateViewer stateViewer, StateViewer.state state)
        {
            stateViewer.currentState = state;
        }

        /// <summary>
        /// daten der tabelle setzen
        /// </summary>
        public void UpdateDataGridView(DataGridView dataGridView, DataTable dataTable)
        {
            dataGridView.DataSource = dataTable;
        }
    }
}
