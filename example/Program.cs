using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using SmartView.CustomLogic;

namespace Example
{
    /// <summary>
    /// Does the host's part for the change-password screen:
    /// dotnet run --project example -- USER OLD NEW RETYPE
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// A document with a window and the screen's controls under their designer names.
        /// </summary>
        public static GDocumentWrapper CreateDocument()
        {
            GDocumentWrapper document = new GDocumentWrapper(new GWindow());
            document.Objects["ComboBox1"] = new ComboBox();
            document.Objects["Image1"] = new Bitmap();
            for (int i = 1; i <= 6; i++)
            {
                document.Objects["Label" + i] = new Label();
            }
            for (int i = 1; i <= 3; i++)
            {
                document.Objects["TextBox" + i] = new TextBox();
            }
            for (int i = 1; i <= 2; i++)
            {
                document.Objects["Button" + i] = new Button();
            }
            return document;
        }

        /// <summary>
        /// Hands the document to a new screen, then starts and opens it.
        /// </summary>
        public static ScrChangeUserPassTpl01 Open(GDocumentWrapper document)
        {
            ScrChangeUserPassTpl01 screen = new ScrChangeUserPassTpl01();
            ((IDocumentLogic)screen).Document = document;
            screen.Startup(null);
            screen.OnOpen(null);
            return screen;
        }

        /// <summary>
        /// Selects the user (nothing where the user is not listed), fills the three boxes and
        /// releases Button2.
        /// </summary>
        public static void ChangePassword(ScrChangeUserPassTpl01 screen, GDocumentWrapper document, string user, string oldPass, string newPass, string retypePass)
        {
            ComboBox users = (ComboBox)document.Objects["ComboBox1"];
            users.SelectedIndex = users.Items.IndexOf(user);
            ((TextBox)document.Objects["TextBox3"]).Text = oldPass;
            ((TextBox)document.Objects["TextBox1"]).Text = newPass;
            ((TextBox)document.Objects["TextBox2"]).Text = retypePass;
            screen.Button2_MouseUp(null);
        }

        /// <summary>
        /// Each caption by its id, as the host binds them: Func____id evaluated with the tags of
        /// GetTagsid.
        /// </summary>
        public static Dictionary<string, string> Captions(object screen)
        {
            Dictionary<string, string> captions = new Dictionary<string, string>();
            foreach (MethodInfo func in screen.GetType().GetMethods().Where(m => m.Name.StartsWith("Func____")))
            {
                string id = func.Name.Substring("Func____".Length);
                object tags = screen.GetType().GetMethod("GetTags" + id).Invoke(screen, null);
                captions[id] = func.Invoke(screen, new object[] { tags }).ToString();
            }
            return captions;
        }

        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- USER OLD NEW RETYPE");
                return 2;
            }
            GDocumentWrapper document = CreateDocument();
            ScrChangeUserPassTpl01 screen = Open(document);
            Console.WriteLine("Users: " + string.Join(", ", ((ComboBox)document.Objects["ComboBox1"]).Items));
            ChangePassword(screen, document, args[0], args[1], args[2], args[3]);
            Console.WriteLine(((Label)document.Objects["Label3"]).Text);
            foreach (string caption in Captions(screen).Values)
            {
                Console.WriteLine(caption);
            }
            screen.Dispose();
            return 0;
        }
    }
}
