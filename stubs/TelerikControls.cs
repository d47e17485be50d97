// Stand-in for Telerik's WinForms controls, which no registry here serves: only the members that
// OpenSiteUserControl calls, handed on to the System.Windows.Forms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    /// <summary>
    /// In this stub the event carries no data, while Telerik's version reports the new Position.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
    }
}

namespace Telerik.WinControls.UI
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            AutoSize = true;
        }

        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        public event StateChangedEventHandler ToggleStateChanged;

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set { Checked = value == ToggleState.On; }
        }

        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (ToggleStateChanged != null)
            {
                ToggleStateChanged(this, new StateChangedEventArgs());
            }
        }
    }

    public class RadListDataItem
    {
        public string Text { get; set; }

        public bool TextWrap { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>
        /// Here this is only stored. In Telerik it switches the drop-down animation, and
        /// ShowImageInEditorArea below shows the item image in the editor part; neither has any
        /// effect in this stub.
        /// </summary>
        public bool DropDownAnimationEnabled { get; set; }

        public bool ShowImageInEditorArea { get; set; }

        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, new PositionChangedEventArgs());
            }
        }
    }
}
