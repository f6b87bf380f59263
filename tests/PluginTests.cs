/*
 * Runs the environment plugin inside a real mainDialog. xUnit creates a new instance for each
 * test, so each test gets a fresh form and plugin, and Dispose closes the form afterwards. Tests
 * either go through runTests or hand a result straight to setWmiEnvironmentTestdata, then check
 * the tab's controls and the plugin's state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using CatChecker.Library.CatCheckerDataSet;
using CatChecker.PluginEnvironment;
using CatChecker.TestLibrary;
using CatChecker.UserInterface.Main;
using static CatChecker.PluginLibrary.StateViewer;
using Xunit;

public class PluginTests : IDisposable
{
    private mainDialog frm = new mainDialog();
    private Plugin plugin = new Plugin();
    private ui tab;

    public PluginTests()
    {
        // Set before any run so that the environment read during a test contains a known name for
        // gridHolds to find.
        Environment.SetEnvironmentVariable("CATCHECKER_TEST", "gesetzt");
        frm.loadPlugin(plugin);
        // Shown so the controls get created and the grid fills its Rows from the bound table,
        // which gridHolds reads.
        frm.Show();
        tab = (ui)plugin.control;
    }

    public void Dispose()
    {
        frm.Dispose();
    }

    private void hand(state resultState, string message)
    {
        // Each result carries an empty table, so a test can see whether such a result replaced the
        // grid data.
        Hashtable data = new Hashtable { { "environmentData", new EnvironmentDataTable() } };
        plugin.setWmiEnvironmentTestdata(null, new TestResult { state = resultState, message = message, resultData = data });
    }

    private bool gridHolds(string name)
    {
        // Calls name.Equals(value) rather than value.Equals(name), so a row with a null first cell
        // counts as no match instead of throwing.
        return tab.getDgvEnvironment().Rows.Cast<DataGridViewRow>().Any(row => name.Equals(row.Cells[0].Value));
    }

    [Fact]
    public void testRunShowsMessagePassedAndVariables()
    {
        frm.runTests();
        Assert.Equal(TestResult.environmentTest().message, tab.getTxtEnvironmentStatus().Text);
        Assert.Equal(state.Passed, tab.getStvEnvironmentStatus().currentState);
        Assert.Equal(state.Passed, plugin.state);
        Assert.True(gridHolds("CATCHECKER_TEST"));
    }

    [Fact]
    public void laterPassedKeepsWarningAndFailedWins()
    {
        int changes = 0;
        plugin.StateChanged += delegate { changes++; };
        hand(state.Warning, "warnung");
        hand(state.Passed, "ok");
        Assert.Equal(state.Warning, plugin.state);
        hand(state.Failed, "fehler");
        Assert.Equal(state.Failed, plugin.state);
        // Two changes, Warning and then Failed; the Passed in between left the state at Warning.
        Assert.Equal(2, changes);
    }

    [Fact]
    public void failedShowsMessageAndLeavesGrid()
    {
        frm.runTests();
        hand(state.Failed, "fehler");
        Assert.Equal("fehler", tab.getTxtEnvironmentStatus().Text);
        Assert.Equal(state.Failed, tab.getStvEnvironmentStatus().currentState);
        Assert.True(gridHolds("CATCHECKER_TEST"));
    }

    [Fact]
    public void resetUIEmptiesTab()
    {
        frm.runTests();
        plugin.resetUI();
        Assert.Equal("", tab.getTxtEnvironmentStatus().Text);
        Assert.Equal(state.Unknown, tab.getStvEnvironmentStatus().currentState);
        Assert.Null(tab.getDgvEnvironment().DataSource);
        Assert.Equal(state.Unknown, plugin.state);
    }
}
