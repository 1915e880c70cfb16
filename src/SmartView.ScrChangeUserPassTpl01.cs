/*
 * Drives a password-change screen. The Document setter must run first: it stores the window in a
 * static field and binds the named controls that the other members read. OnOpen fills the combo
 * box with every user name from the security library. Button2_MouseUp checks the old password with
 * a login attempt, compares the two new-password boxes, changes the password, writes the result to
 * Label3 and empties all three boxes. The Func/GetTags/GetScreenTags triples return values, mostly
 * LanguageRuntime lookups of fixed phrases, and the tag lists that go with them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Kernel;
using Kernel.Logic;
using Kernel.Tag;
using Kernel.Function;
using Graphics;
using Graphics.Objects.ScriptObjects;

namespace SmartView.CustomLogic
{
    public class ScrChangeUserPassTpl01 : IDocumentLogic, IDisposable
    {
        /// <summary>
        /// Static, so every instance of this class shares one window. Each Document assignment
        /// overwrites it and any instance's Dispose sets it to null, after which the static
        /// wrappers below throw NullReferenceException.
        /// </summary>
        static IGWindow m_oWindow = null;
        static bool IsRunningWeb = false;

        #region ControlVar

        IComboBox m_ComboBox1;
        ITextBox m_TextBox3;
        ITextBox m_TextBox2;
        ITextBox m_TextBox1;
        IButton m_Button2;
        IButton m_Button1;
        ILabel m_Label4;
        ILabel m_Label2;
        ILabel m_Label6;
        ILabel m_Label5;
        ILabel m_Label1;
        IBitmap m_Image1;
        ILabel m_Label3;

        /// <summary>
        /// Binds each field by the object name on the designed screen. An explicit cast throws
        /// InvalidCastException if the object under that name has another type, so names and
        /// control types here must match the screen.
        /// </summary>
        public IGDocumentWrapper Document
        {
            set
            {
                m_oWindow = value.getWindow();
                m_ComboBox1 = (IComboBox)(value.getScriptGraphicObjectByName("ComboBox1"));
                m_TextBox3 = (ITextBox)(value.getScriptGraphicObjectByName("TextBox3"));
                m_TextBox2 = (ITextBox)(value.getScriptGraphicObjectByName("TextBox2"));
                m_TextBox1 = (ITextBox)(value.getScriptGraphicObjectByName("TextBox1"));
                m_Button2 = (IButton)(value.getScriptGraphicObjectByName("Button2"));
                m_Button1 = (IButton)(value.getScriptGraphicObjectByName("Button1"));
                m_Label4 = (ILabel)(value.getScriptGraphicObjectByName("Label4"));
                m_Label2 = (ILabel)(value.getScriptGraphicObjectByName("Label2"));
                m_Label6 = (ILabel)(value.getScriptGraphicObjectByName("Label6"));
                m_Label5 = (ILabel)(value.getScriptGraphicObjectByName("Label5"));
                m_Label1 = (ILabel)(value.getScriptGraphicObjectByName("Label1"));
                m_Image1 = (IBitmap)(value.getScriptGraphicObjectByName("Image1"));
                m_Label3 = (ILabel)(value.getScriptGraphicObjectByName("Label3"));
            }
        }

        /// <summary>
        /// These static wrappers forward straight to m_oWindow and only work between a Document
        /// assignment and Dispose.
        /// </summary>
        static IGWindow Window
        {
            get
            {
                return m_oWindow;
            }
        }
        static double Width
        {
            get
            {
                return m_oWindow.Width;
            }
            set
            {
                m_oWindow.Width = value;
            }
        }
        static double Height
        {
            get
            {
                return m_oWindow.Height;
            }
            set
            {
                m_oWindow.Height = value;
            }
        }
        static double Left
        {
            get
            {
                return m_oWindow.Left;
            }
            set
            {
                m_oWindow.Left = value;
            }
        }
        static double Top
        {
            get
            {
                return m_oWindow.Top;
            }
            set
            {
                m_oWindow.Top = value;
            }
        }
        static string Title
        {
            get
            {
                return m_oWindow.Title;
            }
            set
            {
                m_oWindow.Title = value;
            }
        }
        static void Maximize()
        {
            m_oWindow.Maximize();
        }
        static void Minimize()
        {
            m_oWindow.Minimize();
        }
        static void Restore()
        {
            m_oWindow.Restore();
        }
        static void Close()
        {
            m_oWindow.Close();
        }
        static void Print(string title)
        {
            m_oWindow.Print(title);
        }

        IComboBox ComboBox1
        {
            get
            {
                return m_ComboBox1;
            }
        }
        ITextBox TextBox3
        {
            get
            {
                return m_TextBox3;
            }
        }
        ITextBox TextBox2
        {
            get
            {
                return m_TextBox2;
            }
        }
        ITextBox TextBox1
        {
            get
            {
                return m_TextBox1;
            }
        }
        IButton Button2
        {
            get
            {
                return m_Button2;
            }
        }
        IButton Button1
        {
            get
            {
                return m_Button1;
            }
        }
        ILabel Label4
        {
            get
            {
                return m_Label4;
            }
        }
        ILabel Label2
        {
            get
            {
                return m_Label2;
            }
        }
        ILabel Label6
        {
            get
            {
                return m_Label6;
            }
        }
        ILabel Label5
        {
            get
            {
                return m_Label5;
            }
        }
        ILabel Label1
        {
            get
            {
                return m_Label1;
            }
        }
        IBitmap Image1
        {
            get
            {
                return m_Image1;
            }
        }
        ILabel Label3
        {
            get
            {
                return m_Label3;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Ignores both arguments, so storing a screen tag through this class has no effect.
        /// </summary>
        public void setScreenTag(string varName, ScriptTagWrapper tag)
        {
        }

        /// <summary>
        /// Always returns null, which getScreenTagValue relies on in the lookup below.
        /// </summary>
        public ScriptTagWrapper getScreenTag(string varName)
        {
            return null;
        }

        /// <summary>
        /// Splits an expression such as "#Pump.Speed" into "#Pump" and "Speed" and looks up the
        /// first part without '#'. It keeps the text after the last '/' of that tag's _Name, so
        /// "Group/Pump" becomes "Pump". It then appends the other parts to give "Pump.Speed" and
        /// passes that to NormalizeRuntimeCall.
        /// </summary>
        public object getScreenTagValue(string screenTagExpr)
        {
            try
            {
                // Input without a dot stays one element, so the loop below adds nothing and the
                // alias is the tag name alone.
                string[] splitedExpr = new string[] { screenTagExpr };
                if (screenTagExpr.Contains('.'))
                {
                    splitedExpr = screenTagExpr.Split('.');
                }

                // Replace removes every '#', not only a leading one. Since getScreenTag returns
                // null, reading _Name throws here and the method ends in the catch.
                string alias = getScreenTag(splitedExpr[0].Replace("#", ""))._Name.Split('/').Last();
                if (splitedExpr.Length > 1)
                {
                    for (int i = 1; i < splitedExpr.Length; i++)
                    {
                        alias += "." + splitedExpr[i];
                    }
                }

                return ScreenTagItem.NormalizeRuntimeCall(alias);
            }
            catch
            {

            }

            // Reached after any exception, including a null screenTagExpr failing at Contains, so
            // callers get null rather than an error.
            return null;
        }

        #endregion

        #region EVENT
        public event ScreenTagChangingHandler ScreenTagChanging;
        /// <summary>
        /// When handlers already exist, matching ones are removed before adding, so one
        /// method/target pair is registered at most once however often this is called. A null
        /// handler is simply added when the list is empty, but throws at handler.Method otherwise.
        /// </summary>
        public void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging == null)
            {
                ScreenTagChanging += handler;
            }
            else
            {
                UnregisterOnScreenTagChanging(handler);
                ScreenTagChanging += handler;
            }
        }

        public void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging != null)
            {
                // GetInvocationList returns an array snapshot, so removing entries inside the loop
                // does not change what is iterated. Matching on Method and Target treats separate
                // delegate instances for the same method on the same object as one handler.
                foreach (Delegate d in ScreenTagChanging.GetInvocationList())
                {
                    if (d.Method == handler.Method && d.Target == handler.Target)
                    {
                        ScreenTagChanging -= (ScreenTagChangingHandler)d;
                    }
                }
            }
        }

        /// <summary>
        /// The null check skips invocation when nothing is registered. Handlers run in registration
        /// order, and an exception from one stops the rest.
        /// </summary>
        private void OnScreenTagChanging(string screenTag)
        {
            if (ScreenTagChanging != null)
            {
                ScreenTagChanging(screenTag);
            }
        }
        public event ScreenTagChangedHandler ScreenTagChanged;
        /// <summary>
        /// Same at-most-once registration scheme as RegisterOnScreenTagChanging, applied to the
        /// changed event.
        /// </summary>
        public void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged == null)
            {
                ScreenTagChanged += handler;
            }
            else
            {
                UnregisterOnScreenTagChanged(handler);
                ScreenTagChanged += handler;
            }
        }

        public void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged != null)
            {
                foreach (Delegate d in ScreenTagChanged.GetInvocationList())
                {
                    if (d.Method == handler.Method && d.Target == handler.Target)
                    {
                        ScreenTagChanged -= (ScreenTagChangedHandler)d;
                    }
                }
            }
        }

        /// <summary>
        /// Same null-guarded invocation as OnScreenTagChanging, for the changed event.
        /// </summary>
        private void OnScreenTagChanged(string screenTag)
        {
            if (ScreenTagChanged != null)
            {
                ScreenTagChanged(screenTag);
            }
        }

        #endregion

        /// <summary>
        /// Disposes each control that was bound. Clearing the static window also affects every
        /// other instance, whose window wrappers then throw.
        /// </summary>
        public void Dispose()
        {
            // DISPOSE CONTROLS
            if (ComboBox1 != null) ComboBox1.Dispose();
            if (TextBox3 != null) TextBox3.Dispose();
            if (TextBox2 != null) TextBox2.Dispose();
            if (TextBox1 != null) TextBox1.Dispose();
            if (Button2 != null) Button2.Dispose();
            if (Button1 != null) Button1.Dispose();
            if (Label4 != null) Label4.Dispose();
            if (Label2 != null) Label2.Dispose();
            if (Label6 != null) Label6.Dispose();
            if (Label5 != null) Label5.Dispose();
            if (Label1 != null) Label1.Dispose();
            if (Image1 != null) Image1.Dispose();
            if (Label3 != null) Label3.Dispose();
            m_oWindow = null;
        }

        /// <summary>
        /// Adds names in the order AllUsers returns them. A null list makes the foreach throw
        /// NullReferenceException.
        /// </summary>
        public void OnOpen(ILogicalUnit sender)
        {
            List<string> list = PHIFunctionLibrary.Libs.SVSecurity.AllUsers();

            foreach (string s in list)
            {
                ComboBox1.InsertItem(s);
            }

            // Selects the first user so that Button2_MouseUp has a name to work with.
            ComboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Login is attempted even when the new passwords differ. The code treats result 0 as
        /// success, 1 as unknown user and 2 as wrong password. With matching new passwords, any
        /// other result leaves Label3 unchanged.
        /// </summary>
        public void Button2_MouseUp(ILogicalUnit sender)
        {
            string user = ComboBox1.SelectedText;
            string pass = TextBox3.Text;
            string new_pass = TextBox1.Text;
            string renew_pass = TextBox2.Text;

            // Only the user name and result codes go to Output, not the passwords.
            PHIFunctionLibrary.Libs.SVApplications.Output("Changing: " + user + " pass");
            int loginResult = PHIFunctionLibrary.Libs.SVSecurity.Login(user, pass);
            PHIFunctionLibrary.Libs.SVApplications.Output("Ret: " + loginResult);

            // The comparison is ordinal and case-sensitive. Two empty new-password boxes count as
            // a match, so an empty new password reaches ChangeUserPassword.
            if (loginResult == 0 && new_pass == renew_pass)
            {
                PHIFunctionLibrary.Libs.SVSecurity.GetUserProfile(user);
                bool changed = PHIFunctionLibrary.Libs.SVSecurity.ChangeUserPassword(user, new_pass);
                PHIFunctionLibrary.Libs.SVApplications.Sleep(300);
                PHIFunctionLibrary.Libs.SVApplications.Output("Ret1: " + changed);
                // The success text is shown only when ChangeUserPassword returned true.
                Label3.Text = changed ? "Changing " + user + " pass successfully" : "Changing " + user + " pass failed";
            }
            else
            {
                // These checks are not exclusive and later ones overwrite Label3. For example,
                // with new "a", re-typed "b" and login result 2, the text is first "Please re-type
                // passwords" and then "Wrong pass".
                if (new_pass != renew_pass)
                {
                    Label3.Text = "Please re-type passwords";
                }

                if (loginResult == 2)
                {
                    Label3.Text = "Wrong pass";
                }

                if (loginResult == 1)
                {
                    Label3.Text = "User not found";
                }
            }

            // All three boxes are cleared on every outcome, success or failure, so each attempt
            // starts from empty fields.
            TextBox1.Text = "";
            TextBox2.Text = "";
            TextBox3.Text = "";
        }

        #region ButtonFunction

        /// <summary>
        /// Ignores its parameter and returns the LanguageRuntime value for a fixed key. The empty
        /// arrays from its two companion methods list no tags or screen tags for it.
        /// </summary>
        public object Func____9eeba080_3e25_46c1_8d96_529b00c3e3b8(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("Change Password");
        }
        public ITagProperty[] GetTags9eeba080_3e25_46c1_8d96_529b00c3e3b8()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTags9eeba080_3e25_46c1_8d96_529b00c3e3b8()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        /// <summary>
        /// Same shape as the previous triple with a different key. Its companion lists are likewise
        /// empty.
        /// </summary>
        public object Func____1ebf677d_d4be_4b39_8293_183d391d90e8(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("Close");
        }
        public ITagProperty[] GetTags1ebf677d_d4be_4b39_8293_183d391d90e8()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTags1ebf677d_d4be_4b39_8293_183d391d90e8()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        /// <summary>
        /// Reads element 0 of the array, so the caller must pass at least one entry. Its GetTags
        /// companion lists exactly one tag, CURRENTUSER;0, and the tag's ValueScript is appended to
        /// the fixed prefix.
        /// </summary>
        public object Func____9636833f_9573_42a7_8772_42b98653c786(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return (ScriptVar)"Current User: " + Dynamic_Tag_Var_For_Script[0].ValueScript;
        }
        public ITagProperty[] GetTags9636833f_9573_42a7_8772_42b98653c786()
        {
            ITagProperty[] list = new ITagProperty[]
            {
                ViewerTagManager.GetTagProperty("CURRENTUSER;0", true),
            };
            return list;
        }
        public ITagProperty[] GetScreenTags9636833f_9573_42a7_8772_42b98653c786()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        /// <summary>
        /// Returns a fixed-key LanguageRuntime value with no tag inputs, like the other label
        /// triples.
        /// </summary>
        public object Func____d98ee001_56f9_4bcb_85b0_2e208790345f(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("Login:");
        }
        public ITagProperty[] GetTagsd98ee001_56f9_4bcb_85b0_2e208790345f()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTagsd98ee001_56f9_4bcb_85b0_2e208790345f()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        public object Func____a52cc5d2_1a70_4487_89ff_8ca10cfb2889(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("Old Password:");
        }
        public ITagProperty[] GetTagsa52cc5d2_1a70_4487_89ff_8ca10cfb2889()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTagsa52cc5d2_1a70_4487_89ff_8ca10cfb2889()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        public object Func____ab16c908_36e4_4c41_a7e5_4e9f10a96ed5(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("New Password:");
        }
        public ITagProperty[] GetTagsab16c908_36e4_4c41_a7e5_4e9f10a96ed5()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTagsab16c908_36e4_4c41_a7e5_4e9f10a96ed5()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }

        /// <summary>
        /// Last of the fixed-key lookups. Its companions, like every companion except the
        /// CURRENTUSER one, return empty arrays.
        /// </summary>
        public object Func____e17c9b5f_dc7d_4f15_8276_6fd309a1946c(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return LanguageEditor.LanguageRuntime.GetValue("Re-type Pass:");
        }
        public ITagProperty[] GetTagse17c9b5f_dc7d_4f15_8276_6fd309a1946c()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        public ITagProperty[] GetScreenTagse17c9b5f_dc7d_4f15_8276_6fd309a1946c()
        {
            ITagProperty[] list = new ITagProperty[]
            {
            };
            return list;
        }
        #endregion

        /// <summary>
        /// Ignores sender and touches neither the controls nor the window, so it does not depend on
        /// Document having been set.
        /// </summary>
        public void Startup(ILogicalUnit sender)
        {
            Kernel.AppClient.RunServiceClientHelper.RunServiceClient("Startup");
        }
    }
}
