using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRITEREX;
using BRITEREX.BaseControlWF;
using BRITEREX.BizControl.Bond;
using BRITEREX.Menu.Trade.BondInsTrade;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BondTrade.Tests
{
    /// <summary>
    /// Drives the Windows Forms screens: pumps messages, answers modal dialogs, reaches private parts.
    /// </summary>
    public static class Ui
    {
        private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        [ThreadStatic] private static System.Windows.Forms.Timer watcher;

        /// <summary>Title and texts of each dialog shown, in order.</summary>
        public static readonly List<string> Seen = new List<string>();

        /// <summary>
        /// Forgets the dialogs seen and any answer a failed test left; from now on a dialog nobody
        /// answers is cancelled.
        /// </summary>
        public static void Reset()
        {
            Seen.Clear();
            answers.Clear();
            Answer();
        }

        public static void Pump(int milliseconds = 150)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void PumpUntil(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Queues answers for the next dialogs; a dialog with no answer left is cancelled and
        /// recorded as "UNEXPECTED".
        /// </summary>
        public static void Answer(params Action<Form>[] next)
        {
            foreach (var answer in next) answers.Enqueue(answer);
            if (watcher != null) return;
            watcher = new System.Windows.Forms.Timer { Interval = 50 };
            watcher.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ODialog>().LastOrDefault(f => f.Visible && f.Tag == null);
                if (dialog == null) return;
                dialog.Tag = "answered";
                Seen.Add(dialog.Text + "|" + string.Join("|", All<Control>(dialog).Where(c => c is Label || c is TextBox).OrderBy(c => c is TextBox).Select(c => c.Text)));
                if (answers.Count > 0) answers.Dequeue()(dialog);
                else
                {
                    Seen.Add("UNEXPECTED");
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            watcher.Start();
        }

        public static Action<Form> Click(string button, bool tickNoMoreTip = false)
        {
            return dialog =>
            {
                if (tickNoMoreTip) All<CheckBox>(dialog).First(c => c.Text == "不再提示").Checked = true;
                All<Button>(dialog).First(b => b.Text == button).PerformClick();
            };
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T) yield return (T)child;
                foreach (var inner in All<T>(child)) yield return inner;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// Double-clicks the first grid row that matches, as the mouse would.
        /// </summary>
        public static void DoubleClickRow<T>(Control panel, Func<T, bool> match) where T : class
        {
            var grid = All<OGridView>(panel).First();
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => match((T)r.DataBoundItem));
            grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, row.Index) });
        }

        public static List<T> Rows<T>(Control panel)
        {
            return All<OGridView>(panel).Select(grid => grid.DataSource).OfType<IEnumerable<T>>().First().ToList();
        }
    }

    /// <summary>
    /// The trading view in a form after the program's own setup, with the remembered settings
    /// handed over as the menu page does at its Load.
    /// </summary>
    public sealed class ViewHost : IDisposable
    {
        public readonly TradeServer Server;
        public readonly Form Form = new Form { Width = 1200, Height = 760 };
        public readonly BondInsTradeView View;

        /// <param name="handOver">hand over the menu's remembered settings (key 102) after the view's own Load</param>
        public ViewHost(bool clearSettings = true, bool handOver = true)
        {
            if (clearSettings && Directory.Exists(ComSpotParamConfig.Folder)) Directory.Delete(ComSpotParamConfig.Folder, true);
            Ui.Reset();
            Server = Program.Setup();
            View = new BondInsTradeView { Dock = DockStyle.Fill };
            Form.Controls.Add(View);
            Form.Show();
            if (handOver) View.SetParam(new ComSpotParamConfig().Read("102"));
            Ui.Pump();
        }

        public OrderTradePanel Ticket { get { return Ui.Field<OrderTradePanel>(View, "orderTradePanel1"); } }

        public T Part<T>(string name)
        {
            return Ui.Field<T>(View, name);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
