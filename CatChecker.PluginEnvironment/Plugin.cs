/*
 * Hosts the environment-variable check as a plugin tab in the main dialog. Start stores the
 * callback, form and login item, then registers a result listener for test configuration 11 on
 * that form. initUI creates the ui control and adds it as a tab. When a result arrives,
 * setWmiEnvironmentTestdata folds its state into the plugin state and pushes its message, state
 * and data table onto the tab through Invoke.
 */
using System;
using System.Collections;
using CatChecker.Library;
using CatChecker.UserInterface.Main;
using CatChecker.PluginLibrary;
using System.Windows.Forms;
using CatChecker.TestingLibrary.Extern;
using CatChecker.TestLibrary;
using CatChecker.Library.Log;
using CatChecker.Library.CatCheckerDataSet;

namespace CatChecker.PluginEnvironment
{
    public class Plugin : AbstractPlugin, IPlugin
    {
        private ILogger logger = LoggerFactory.getInstance(typeof(CatChecker.PluginEnvironment.Plugin));
        private Form m_frm;
        
        private LoginItem m_loginItem;
        private ICallback m_callback = null;
        /// <summary>
        /// Starts as Unknown and goes back to Unknown only through resetPluginState; otherwise only
        /// updatePluginState changes it.
        /// </summary>
        private StateViewer.state m_state = StateViewer.state.Unknown;
        private IPluginControl eventControl;

        
        /******************** test listener *********************/
        private TestResultListener wmiEnvironmentTestListener = null;

        
        /// <summary>
        /// default konstruktor
        /// </summary>
        public Plugin()
        {
        }

        #region IPlugin Members

        /// <summary>
        /// beschreibung fuer das ereigenis
        /// </summary>
        public string description
        {
            get { return "Umgebungsvariablen"; }
        }


        /// <summary>
        /// name des ereigenisses
        /// </summary>
        public string name
        {
            // Also used as the tab title, and in lower case as the name passed to XMLConfParser in
            // initUI.
            get { return "Environment"; }
        }


        /// <summary>
        /// status ueber das plugin
        /// </summary>
        public StateViewer.state state
        {
            get { return m_state; }
        }

         /// <summary>
        /// event fuer veraenderung des status
        /// </summary>
        public event StateChangedEventHandler StateChanged;


        /// <summary>
        /// event fuer veraenderung des status
        /// an control weitergeben
        /// </summary>
        /// <param name="state"></param>
        private void updatePluginState(StateViewer.state state)
        {
            StateViewer.state oldState = m_state;

            // Unknown and Passed take any new state, and Warning is only replaced by Failed. Any
            // other state stays put, so Warning followed by Passed stays Warning, and Failed stays
            // until reset.
            if (m_state.Equals(StateViewer.state.Unknown)) 
            {
                m_state = state;
            }
            else if (m_state.Equals(StateViewer.state.Passed))
            {
                m_state = state;
            }
            else if (m_state.Equals(StateViewer.state.Warning) & state.Equals(StateViewer.state.Failed))
            {
                m_state = StateViewer.state.Failed;
            } 

            // Listeners are told only when the merged state really changed, so a second Failed
            // raises nothing.
            if (!oldState.Equals(m_state) && StateChanged != null)
            {
                StateChanged();
            }
        }
        #endregion

        #region IPlugin Members


        /// <summary>
        /// uebergabe des plugin-controlls
        /// </summary>
        public IPluginControl control
        {
            get
            {
                return eventControl;
            }
            set
            {
                eventControl = value;
            }
        }

        /// <summary>
        /// Initialisiert das Plugin und uebergibt noetige referenzen
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="frm"></param>
        /// <param name="id"></param>
        public void Start(ICallback callback, ref Form frm, ref LoginItem id)
        {
            // m_frm must be set before registerTestStateListener runs, because the listener setup
            // casts it to mainDialog.
            m_callback = callback;
            m_frm = frm;
            m_loginItem = id;
            registerTestStateListener();
        }

        /// <summary>
        /// User-Interface initialisieren
        /// </summary>
        public void initUI()
        {
            // setWmiEnvironmentTestdata casts control back to ui, so results are shown only once
            // initUI has created it.
            control = new CatChecker.PluginEnvironment.ui();
            control.myPlugin = m_callback;
            // The configuration is read under the plugin name in lower case, here "environment".
            control.conf =  new CatChecker.Library.XMLConfParser(name.ToLower(),false);
            control.parentContainer = (mainDialog)m_frm;
            UserControl tabControl = (UserControl)control;
            ((mainDialog)m_frm).addTabPage(ref tabControl, name,description);
        }

         /// <summary>
        /// UI-Tab re-initialisieren
        /// </summary>
        public void resetUI()
        {
            // Clears the tab's control first, then sets the state back to Unknown without raising
            // StateChanged.
            resetUI((Control)this.control);
            resetPluginState();
        }

        /// <summary>
        /// plugin-status zuruecksetzen
        /// </summary>
        public void resetPluginState()
        {
            this.m_state = StateViewer.state.Unknown;
        }

        #endregion

        #region test-methods
        /// <summary>
        /// register test state-listener
        /// </summary>
        public void registerTestStateListener()
        {
            wmiEnvironmentTestListener = new TestResultListener();
            wmiEnvironmentTestListener.testResultAvailable += new TestResultListener.testResultAvailableEventHandler(setWmiEnvironmentTestdata);
            // The listener is handed to the dialog only if a configuration comes back; otherwise
            // setWmiEnvironmentTestdata is never called.
            wmiEnvironmentTestListener.testConfiguration = ((mainDialog)m_frm).getTestConfigurationByIdForPlugin(11);

            if (wmiEnvironmentTestListener.testConfiguration != null)
            {
                ((mainDialog)m_frm).registerTestResultListenerFromPlugin(wmiEnvironmentTestListener);
            }
        }

        /// <summary>
        /// update ui with wmi environment test data
        /// </summary>
        /// <param name="testConf"></param>
        /// <param name="testResult"></param>
        public void setWmiEnvironmentTestdata(TestTierConfigurationEntry testConf, CatChecker.TestLibrary.TestResult testResult)
        {
            // The result data must be a Hashtable whose "environmentData" entry holds an
            // EnvironmentDataTable. Another type makes a cast throw, which is logged below.
            Hashtable resultDataTable = (Hashtable)testResult.resultData;
            ui ui = (ui)control;
            
            try
            {
                // The plugin state is merged before the tab is touched, so StateChanged can fire
                // even if an Invoke below then throws.
                this.updatePluginState(testResult.state);

                EnvironmentDataTable environmentDataTable = (EnvironmentDataTable)resultDataTable["environmentData"];

                // set textbox
                ui.Invoke(new ui.UpdateTextHandler(ui.UpdateControl), new object[] { ui.getTxtEnvironmentStatus(), testResult.message });

                // set statebox
                ui.Invoke(new ui.UpdateStateviewHandler(ui.UpdateStateviewer), new object[] { ui.getStvEnvironmentStatus(), testResult.state });

                // set datagridview
                if (testResult.state == StateViewer.state.Passed)
                {
                    // The data grid is filled only for a Passed result; for other states it keeps
                    // its earlier contents.
                    ui.Invoke(new ui.UpdateDataGridViewHandler(ui.UpdateDataGridView), new object[] { ui.getDgvEnvironment(), environmentDataTable });
                }
            }
            catch (System.InvalidOperationException)
            {
                /* 
                 * try-catch-block for undefined behavior of statelistener-init
                */
            }
            catch (Exception e)
            {
                // Any other failure, such as a bad cast of the result data, is logged with its
                // full text and not rethrown.
                logger.error(e.ToString());
            }
        }
        #endregion
    }
}
