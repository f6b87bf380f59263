// Stand-in fuer den CatChecker-Host, nicht Teil der Plugins: nur was die Plugins aufrufen,
// ein Test (Umgebung, id 11) und ein Main, das die Plugins laedt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using CatChecker.Library.CatCheckerDataSet;
using CatChecker.PluginLibrary;
using CatChecker.TestingLibrary.Extern;
using CatChecker.TestLibrary;

namespace CatChecker.PluginLibrary
{
    public interface ICallback { }
    public class LoginItem { }
    public delegate void StateChangedEventHandler();

    public interface IPlugin
    {
        void Start(ICallback callback, ref Form frm, ref LoginItem id);
        void initUI();
        void resetUI();
    }

    public interface IPluginControl
    {
        ICallback myPlugin { get; set; }
        CatChecker.Library.XMLConfParser conf { get; set; }
        CatChecker.UserInterface.Main.mainDialog parentContainer { get; set; }
    }

    public abstract class AbstractPlugin
    {
        protected void resetUI(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is TextBox) child.Text = "";
                else if (child is StateViewer) ((StateViewer)child).currentState = StateViewer.state.Unknown;
                else if (child is DataGridView) ((DataGridView)child).DataSource = null;
                else resetUI(child);
            }
        }
    }

    public class StateViewer : Label
    {
        public enum state { Unknown, Passed, Warning, Failed }
        private state m_currentState;
        public StateViewer() { currentState = state.Unknown; }

        public state currentState
        {
            get { return m_currentState; }
            set { m_currentState = value; Text = value.ToString(); }
        }
    }
}

namespace CatChecker.TestingLibrary.Extern
{
    public class TestResultListener
    {
        public delegate void testResultAvailableEventHandler(TestTierConfigurationEntry testConf, TestResult testResult);
        public event testResultAvailableEventHandler testResultAvailable;
        public TestTierConfigurationEntry testConfiguration;
        public void raise(TestResult testResult) { testResultAvailable(testConfiguration, testResult); }
    }
}

namespace CatChecker.TestLibrary
{
    public class TestTierConfigurationEntry { }

    public class TestResult
    {
        public object resultData;
        public StateViewer.state state;
        public string message;

        public static TestResult environmentTest()
        {
            EnvironmentDataTable table = new EnvironmentDataTable();
            foreach (DictionaryEntry variable in Environment.GetEnvironmentVariables()) table.Rows.Add(variable.Key, variable.Value);
            return new TestResult
            {
                state = table.Rows.Count > 0 ? StateViewer.state.Passed : StateViewer.state.Failed,
                message = table.Rows.Count + " Umgebungsvariablen gefunden",
                resultData = new Hashtable { { "environmentData", table } }
            };
        }
    }
}

namespace CatChecker.Library
{
    public class XMLConfParser
    {
        public XMLConfParser(string name, bool create) { }
    }
}

namespace CatChecker.Library.Log
{
    public interface ILogger { void error(string message); }

    public class LoggerFactory : ILogger
    {
        public static ILogger getInstance(Type type) { return new LoggerFactory(); }
        public void error(string message) { Console.Error.WriteLine(message); }
    }
}

namespace CatChecker.Library.CatCheckerDataSet
{
    public class EnvironmentDataTable : DataTable
    {
        public EnvironmentDataTable() { Columns.Add("name"); Columns.Add("value"); }
    }
}

namespace CatChecker.UserInterface.Main
{
    public class mainDialog : Form, ICallback
    {
        private TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        private List<IPlugin> plugins = new List<IPlugin>();
        private List<TestResultListener> listeners = new List<TestResultListener>();

        public mainDialog()
        {
            Text = "CatChecker";
            Width = 800;
            Height = 600;
            Button btnTest = new Button { Text = "Test", Dock = DockStyle.Bottom };
            btnTest.Click += delegate { runTests(); };
            Controls.Add(tabControl);
            Controls.Add(btnTest);
        }

        public void loadPlugin(IPlugin plugin)
        {
            Form frm = this;
            LoginItem id = new LoginItem();
            plugin.Start(this, ref frm, ref id);
            plugin.initUI();
            plugins.Add(plugin);
        }

        public void addTabPage(ref UserControl control, string name, string description)
        {
            control.Dock = DockStyle.Fill;
            tabControl.TabPages.Add(new TabPage(name) { ToolTipText = description, Controls = { control } });
        }

        public TestTierConfigurationEntry getTestConfigurationByIdForPlugin(int id)
        {
            return id == 11 ? new TestTierConfigurationEntry() : null;
        }

        public void registerTestResultListenerFromPlugin(TestResultListener listener) { listeners.Add(listener); }

        public void runTests()
        {
            foreach (IPlugin plugin in plugins) plugin.resetUI();
            foreach (TestResultListener listener in listeners) listener.raise(TestResult.environmentTest());
        }

        [STAThread]
        public static void Main(string[] args)
        {
            mainDialog frm = new mainDialog();
            foreach (string file in args)
                foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                    if (typeof(IPlugin).IsAssignableFrom(type) && !type.IsAbstract) frm.loadPlugin((IPlugin)Activator.CreateInstance(type));
            Application.Run(frm);
        }
    }
}
