/*
 * Provides two base controls. PanelEx is a panel with a transparent background whose painting is
 * not clipped around its child controls. UserControlEx builds a ResourceManager for its runtime
 * type when constructed, and gives subclasses ChangeLanguage and Reset to override.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace PanelExpress
{
    public class PanelEx : System.Windows.Forms.Panel
    {
        public PanelEx()
        {
            // SupportsTransparentBackColor must be on before Color.Transparent is assigned, or the
            // BackColor setter throws; Opaque stops the control from painting its own background.
            SetStyle(ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent; // 透過するコントロール
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Without WS_CLIPCHILDREN the panel's drawing is not clipped around its children.
                cp.Style &= ~(int)Win32.WindowStyles.WS_CLIPCHILDREN;   // WS_CLIPCHILDRENスタイルをなくす
                return cp;
            }
        }
    }

	public class UserControlEx : System.Windows.Forms.UserControl
    {
        public ResourceManager  m_resource = null;

        public UserControlEx()
        {
            // Runs from the base constructor, so an override executes before the derived class's
            // constructor body and its field initializers have run.
            ChangeLanguage();
        }
        
        public virtual void ChangeLanguage()
        {
            // Each case builds the manager from GetType(), so resources are looked up under the
            // derived control's type, not UserControlEx.
            switch (PEVistaStyleForm.s_nCurrentLangID)
            {
                case (int)PEVistaStyleForm.LangID.ENGLISH:
                    m_resource = new ResourceManager(this.GetType());
                    break;

                case (int)PEVistaStyleForm.LangID.CHINESE_TRADITIONAL:
                    m_resource = new ResourceManager(this.GetType());
                    break;

                case (int)PEVistaStyleForm.LangID.CHINESE:
                    m_resource = new ResourceManager(this.GetType());
                    break;

                default:
                    m_resource = new ResourceManager(this.GetType());
                    break;
            }
        }

        /// <summary>
        /// Empty hook; subclasses override it to restore their own state.
        /// </summary>
        public virtual void Reset()
        {
        }
	}
}
