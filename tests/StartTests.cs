/*
 * xUnit tests that rebuild the school database with SchoolDb.Create, then check login, menu
 * access, shortcut settings, home-screen tile pinning and database upgrades. The MenuShortcuts
 * setting is a semicolon-separated list of user_key entries. Tests that change it reset it to an
 * empty string in finally, so the next test starts without shortcuts. The menu and home-form tests
 * call Login before building MenuManager or frmHome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Flattens all groups into one list of menu keys, skipping entries whose Index is 0 so the
    /// assertions see only the other items.
    /// </summary>
    private static List<string> Keys(List<NewMenuGroupClass> groups)
    {
        return groups.SelectMany(g => g.Menus).Where(m => m.Index != 0).Select(m => m.Key).ToList();
    }

    [Fact]
    public void Menus_follow_the_users_grants_and_the_login_checks_the_password()
    {
        SchoolDb.Create();
        Assert.False(SchoolAccounting.frmLogin.Login("admin", "wrong"));
        Assert.True(SchoolAccounting.frmLogin.Login("admin", "123"));
        // Deletes every grant for admin except DocsList, so the access check should keep DocsList,
        // drop OrderDocs, and still show Help without a grant row.
        SchoolDb.Execute("DELETE FROM UserMenus WHERE Username='admin' AND MenuKey<>'DocsList'");

        MenuManager manager = new MenuManager();
        List<string> keys = Keys(manager.CheckAccessablity(manager.GetAllMenus()));
        Assert.Contains("DocsList", keys);
        Assert.DoesNotContain("OrderDocs", keys);
        Assert.Contains("Help", keys);
    }

    [Fact]
    public void A_shortcut_in_the_setting_shows_among_the_users_shortcuts()
    {
        SchoolDb.Create();
        Assert.True(SchoolAccounting.frmLogin.Login("admin", "123"));
        // The administrator_OrderDocs entry carries another user's prefix, so only admin_DocsList
        // should come back for admin.
        ZalroNex.Properties.Settings.Default.MenuShortcuts = "administrator_OrderDocs;admin_DocsList";
        try
        {
            MenuManager manager = new MenuManager();
            Assert.Equal(new List<string> { "DocsList" }, Keys(new List<NewMenuGroupClass> { manager.GetMyShortcuts(manager.GetAllMenus()) }));
        }
        finally
        {
            ZalroNex.Properties.Settings.Default.MenuShortcuts = "";
        }
    }

    [Fact]
    public void A_tile_is_pinned_and_unpinned_for_its_own_user_alone()
    {
        SchoolDb.Create();
        Assert.True(SchoolAccounting.frmLogin.Login("admin", "123"));
        // Seeds another user's entry first, to show that pinning appends after it and unpinning
        // leaves it in place.
        ZalroNex.Properties.Settings.Default.MenuShortcuts = "administrator_DocsList";
        SchoolAccounting.frmHome home = new SchoolAccounting.frmHome();
        try
        {
            TabControl tabs = home.Controls.OfType<TabControl>().Single();
            // Page 0 holds the shortcuts, so the tile is searched on the later pages, inside each
            // page's first child control.
            ZalroNex.common.NewMenuItem tile = tabs.TabPages.Cast<TabPage>().Skip(1).SelectMany(p => p.Controls[0].Controls.OfType<ZalroNex.common.NewMenuItem>()).First(t => t.Key == "DocsList");

            Click(tile, "mnuAddToShortcuts_Click");
            // Pinning appends admin_DocsList after the existing entry with a semicolon and places
            // a matching tile on page 0.
            Assert.Equal("administrator_DocsList;admin_DocsList", ZalroNex.Properties.Settings.Default.MenuShortcuts);
            Assert.Equal("DocsList", tabs.TabPages[0].Controls[0].Controls.OfType<ZalroNex.common.NewMenuItem>().Single().Key);

            Click(tile, "mnuRemoveFromShortcuts_Click");
            Assert.Equal("administrator_DocsList", ZalroNex.Properties.Settings.Default.MenuShortcuts);
        }
        finally
        {
            home.Dispose();
            ZalroNex.Properties.Settings.Default.MenuShortcuts = "";
        }
    }

    /// <summary>
    /// Calls a non-public instance handler by name through reflection, passing the tile as sender,
    /// so no context menu has to be opened.
    /// </summary>
    private static void Click(Control tile, string handler)
    {
        tile.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tile, new object[] { tile, EventArgs.Empty });
    }

    [Fact]
    public void StartUpdate_on_an_older_database_runs_the_repairs_and_leaves_the_current_version()
    {
        SchoolDb.Create();
        // An old version plus a dropped RealChequeId column makes StartUpdate run its repairs; the
        // Account count and SandooghAccountId are saved to show the upgrade keeps existing data.
        SchoolDb.Execute("UPDATE Setting SET dbVersion=13950101");
        SchoolDb.Execute("ALTER TABLE BestankaranCheques DROP COLUMN RealChequeId");
        object accounts = SchoolDb.Scalar("SELECT COUNT(*) FROM Account");
        object sandoogh = SchoolDb.Scalar("SELECT SandooghAccountId FROM Setting");

        common.DatabaseUpdater updater = new common.DatabaseUpdater();
        updater.StartUpdate();

        Assert.Equal(common.MyVariables.dbVersion, updater.GetDatabaseVersion());
        Assert.Equal(accounts, SchoolDb.Scalar("SELECT COUNT(*) FROM Account"));
        Assert.Equal(sandoogh, SchoolDb.Scalar("SELECT SandooghAccountId FROM Setting"));
        Assert.False(updater.ExistColumn("Account", "NoSuchColumn"));
        // The dropped column must have been added back by the update.
        Assert.True(updater.ExistColumn("BestankaranCheques", "RealChequeId"));
    }
}
