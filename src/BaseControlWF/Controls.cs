/*
 * Base WinForms controls that give the terminal its dark look. OUserControl sets the background,
 * text colour and font, and OMenuBase adds an empty RefreshData hook for subclasses to override.
 * OGridView is the read-only grid the panels bind their rows to; it shows only those columns whose
 * header differs from the bound property name. OSeparateLabel paints a one-pixel line. The tab,
 * split and DevExpress tab subclasses only add settable properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace BRITEREX.BaseControlWF
{
    public enum SeparateDirection { Vertical, Horizontal }

    public enum OBorderColorStyle { Style3 }

    /// <summary>
    /// The terminal's user control: dark background, light text, "微软雅黑" 9pt.
    /// </summary>
    public class OUserControl : UserControl
    {
        /// <summary>
        /// OGridView reuses this colour for its background and cells, so changing it recolours the
        /// user controls and the grids together.
        /// </summary>
        public static readonly Color Back = Color.FromArgb(15, 15, 15);

        public OUserControl()
        {
            BackColor = Back;
            ForeColor = Color.Gainsboro;
            Font = new Font("微软雅黑", 9F);
        }
    }

    /// <summary>
    /// A menu page of the terminal; the terminal's refresh reaches it through RefreshData.
    /// </summary>
    public class OMenuBase : OUserControl
    {
        public virtual void RefreshData()
        {
        }
    }

    public class OTabControl : TabControl, ISupportInitialize
    {
        public string MenuName2 { get; set; }
        public string MenuName3 { get; set; }

        /// <summary>
        /// Both members are empty, so BeginInit/EndInit calls made through ISupportInitialize have
        /// no effect.
        /// </summary>
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class OSplitContainer : SplitContainer
    {
        public int _minSize { get; set; }
        public HSUCF.Controls.SplitContainer.CollapsePanel CollapsePanel { get; set; }
        public double percentPanel1 { get; set; }
        public HSUCF.Controls.SplitContainer.hsSpliterPanelState SpliterPanelState { get; set; }

        /// <summary>
        /// Control.DoubleBuffered is protected; redeclaring it with new makes it settable from
        /// outside while it still reads and writes the base value.
        /// </summary>
        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }
    }

    /// <summary>
    /// A one-pixel separator line along SeparateDirection.
    /// </summary>
    public class OSeparateLabel : Control
    {
        public SeparateDirection SeparateDirection { get; set; }
        public OBorderColorStyle SeparateLine3 { get; set; }
        public bool UseBorderColorStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The fixed grey applies only when UseBorderColorStyle is set and the style is Style3;
            // otherwise the line takes ForeColor.
            var color = UseBorderColorStyle && SeparateLine3 == OBorderColorStyle.Style3 ? Color.FromArgb(60, 60, 60) : ForeColor;
            using (var pen = new Pen(color))
            {
                // Vertical draws down the left edge from 0 to Height; any other direction draws
                // along the top edge from 0 to Width.
                if (SeparateDirection == SeparateDirection.Vertical) e.Graphics.DrawLine(pen, 0, 0, 0, Height);
                else e.Graphics.DrawLine(pen, 0, 0, Width, 0);
            }
        }
    }

    public class ODevTabControl : XtraTabControl
    {
        public string TabControlName { get; set; }
    }

    /// <summary>
    /// The terminal's grid: dark, read-only, whole-row selection; it shows the bound rows'
    /// properties that carry a DisplayName.
    /// </summary>
    public class OGridView : DataGridView
    {
        public OGridView()
        {
            Dock = DockStyle.Fill;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            BackgroundColor = OUserControl.Back;
            BorderStyle = BorderStyle.None;
            DefaultCellStyle.BackColor = OUserControl.Back;
            DefaultCellStyle.ForeColor = Color.Gainsboro;
            ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(34, 34, 34);
            ColumnHeadersDefaultCellStyle.ForeColor = Color.Gainsboro;
            EnableHeadersVisualStyles = false;
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            e.Column.Visible = e.Column.HeaderText != e.Column.DataPropertyName;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            // Columns are fitted to the new rows once binding has finished.
            AutoResizeColumns();
        }

        /// <summary>
        /// The row under the cursor, or null.
        /// </summary>
        public T Selected<T>() where T : class
        {
            // The result is also null when the current row's bound item is not a T.
            return CurrentRow == null ? null : CurrentRow.DataBoundItem as T;
        }
    }
}
