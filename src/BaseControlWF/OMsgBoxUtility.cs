using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRITEREX.BaseControlWF
{
    public enum FocusedMessageBoxButton { Yes, No }

    /// <summary>
    /// The terminal's modal dialog: dark, a content area and a row of buttons at the bottom.
    /// </summary>
    public class ODialog : Form
    {
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };

        public ODialog(string title)
        {
            Text = title;
            BackColor = Color.FromArgb(34, 34, 34);
            ForeColor = Color.Gainsboro;
            Font = new Font("微软雅黑", 9F);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Size = new Size(420, 240);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Adds a button that closes the dialog with the given result; the first added is rightmost.
        /// </summary>
        public Button AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result, ForeColor = Color.Black, BackColor = Color.Gainsboro };
            buttons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Adds the "不再提示" box, shown only when offered.
        /// </summary>
        public CheckBox AddNoMoreTip(bool offered)
        {
            return AddContent(new CheckBox { Text = "不再提示", Dock = DockStyle.Bottom, Visible = offered });
        }

        /// <summary>
        /// Adds a control above the buttons, below the controls added before it.
        /// </summary>
        public T AddContent<T>(T control) where T : Control
        {
            Controls.Add(control);
            control.BringToFront();
            return control;
        }
    }

    /// <summary>
    /// Message boxes of the terminal, as own modal forms. A box that offers "不再提示" leaves its
    /// choice in NoMoreTipChecked.
    /// </summary>
    public static class OMsgBoxUtility
    {
        public static bool NoMoreTipChecked { get; private set; }

        public static void ShowException(Form owner, Exception exception, string title, bool topMost)
        {
            Show(owner, title, exception.Message, exception.InnerException == null ? null : exception.InnerException.Message, false, false, topMost, FocusedMessageBoxButton.Yes, 0);
        }

        public static void ShowWarning(Form owner, string message, bool topMost, bool showNoMoreTip)
        {
            Show(owner, "警告", message, null, false, showNoMoreTip, topMost, FocusedMessageBoxButton.Yes, 0);
        }

        public static void ShowError(Form owner, string message, bool topMost)
        {
            Show(owner, "错误", message, null, false, false, topMost, FocusedMessageBoxButton.Yes, 0);
        }

        public static void ShowTips(Form owner, string message, bool topMost, bool showNoMoreTip = false)
        {
            Show(owner, "提示", message, null, false, showNoMoreTip, topMost, FocusedMessageBoxButton.Yes, 0);
        }

        /// <summary>
        /// Asks a yes/no question with its detail under it; true on Yes. With autoAnswerSeconds above
        /// zero the focused button answers when that time has passed.
        /// </summary>
        public static bool ShowConfirmYesNo(Form owner, string question, FocusedMessageBoxButton focused, bool topMost, string detail, bool showNoMoreTip, int autoAnswerSeconds)
        {
            return Show(owner, "确认", question, detail, true, showNoMoreTip, topMost, focused, autoAnswerSeconds) == DialogResult.Yes;
        }

        private static DialogResult Show(Form owner, string title, string message, string detail, bool yesNo, bool showNoMoreTip, bool topMost, FocusedMessageBoxButton focused, int autoAnswerSeconds)
        {
            using (var dialog = new ODialog(title) { TopMost = topMost })
            {
                var label = dialog.AddContent(new Label { Text = message, Dock = DockStyle.Top, AutoSize = false, Padding = new Padding(8) });
                label.Height = Math.Max(40, TextRenderer.MeasureText(message, label.Font, new Size(dialog.ClientSize.Width - label.Padding.Horizontal, 0), TextFormatFlags.WordBreak).Height + label.Padding.Vertical);
                if (!string.IsNullOrEmpty(detail))
                    dialog.AddContent(new TextBox { Text = detail, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical });
                var noMoreTip = dialog.AddNoMoreTip(showNoMoreTip);
                dialog.AcceptButton = dialog.AddButton(yesNo ? "否" : "确定", yesNo ? DialogResult.No : DialogResult.OK);
                if (yesNo)
                {
                    var yes = dialog.AddButton("是", DialogResult.Yes);
                    if (focused == FocusedMessageBoxButton.Yes) dialog.AcceptButton = yes;
                }
                Timer timer = null;
                if (autoAnswerSeconds > 0)
                {
                    timer = new Timer { Interval = autoAnswerSeconds * 1000 };
                    timer.Tick += (s, e) => ((Button)dialog.AcceptButton).PerformClick();
                    timer.Start();
                }
                var result = dialog.ShowDialog(owner);
                if (timer != null) timer.Dispose();
                NoMoreTipChecked = noMoreTip.Checked;
                return result;
            }
        }
    }
}
