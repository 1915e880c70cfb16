/*
 * Runs the change-password screen through the example's own helpers against a fresh users file,
 * checking its user list, password changes and failure messages, captions, screen tags, handler
 * registration and disposal. Each test gets a new instance, so the constructor builds a temporary
 * folder, writes two users, points the environment at them and opens a new screen. Dispose deletes
 * that folder afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using Example;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using SmartView.CustomLogic;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screen's jobs, wired as the example wires it, on a users file in a temporary folder.
    /// The tests set environment variables, so they stay in this one class and run in turn.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        readonly string m_Folder = Directory.CreateTempSubdirectory().FullName;
        readonly string m_UsersFile;
        /// <summary>
        /// Field initializers run before the constructor body, so the document exists before the
        /// environment is set, but the screen is only opened inside the constructor.
        /// </summary>
        readonly GDocumentWrapper m_Document = Program.CreateDocument();
        readonly ScrChangeUserPassTpl01 m_Screen;
        int m_Calls;

        public ScreenTests()
        {
            m_UsersFile = Path.Combine(m_Folder, "users.txt");
            // Bob's line has no third field, so the library gives him a null profile while alice
            // has one.
            File.WriteAllText(m_UsersFile, "alice;secret;Operator\nbob;hunter2\n");
            Environment.SetEnvironmentVariable("USERS_FILE", m_UsersFile);
            // Removing the variable makes every translation fall back to its key, so a language
            // file set by an earlier test cannot leak into this one.
            Environment.SetEnvironmentVariable("LANGUAGE_FILE", null);
            // Opening comes after USERS_FILE is set because the opening test expects the combo box
            // to list this file's users.
            m_Screen = Program.Open(m_Document);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        string Label3
        {
            get
            {
                return ((Label)m_Document.Objects["Label3"]).Text;
            }
        }

        void Count(string screenTag)
        {
            m_Calls++;
        }

        /// <summary>
        /// Calls a non-public instance method of the screen by name, passing "#Pump" as the screen
        /// tag argument.
        /// </summary>
        void Raise(string method)
        {
            typeof(ScrChangeUserPassTpl01).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Screen, new object[] { "#Pump" });
        }

        [Fact]
        public void OpeningListsTheUsersInFileOrderAndSelectsTheFirst()
        {
            ComboBox users = (ComboBox)m_Document.Objects["ComboBox1"];

            Assert.Equal(new[] { "alice", "bob" }, users.Items);
            Assert.Equal("alice", users.SelectedText);
        }

        [Fact]
        public void ChangingThePasswordWritesItAndClearsTheBoxes()
        {
            Program.ChangePassword(m_Screen, m_Document, "alice", "secret", "new1", "new1");

            Assert.Equal("Changing alice pass successfully", Label3);
            // Only alice's password field is replaced; her profile and bob's two-field line are
            // written back as they were.
            Assert.Equal("alice;new1;Operator\nbob;hunter2\n", File.ReadAllText(m_UsersFile));
            foreach (string box in new[] { "TextBox1", "TextBox2", "TextBox3" })
            {
                Assert.Equal("", ((TextBox)m_Document.Objects[box]).Text);
            }
        }

        [Fact]
        public void AFailedChangeNamesItsCauseAndLeavesTheFile()
        {
            string before = File.ReadAllText(m_UsersFile);

            Program.ChangePassword(m_Screen, m_Document, "alice", "wrong", "a", "a");
            Assert.Equal("Wrong pass", Label3);
            Program.ChangePassword(m_Screen, m_Document, "carol", "secret", "a", "a");
            Assert.Equal("User not found", Label3);
            Program.ChangePassword(m_Screen, m_Document, "alice", "secret", "a", "b");
            Assert.Equal("Please re-type passwords", Label3);
            // A wrong old password combined with mismatched new passwords is expected to report
            // the old password, not the retype.
            Program.ChangePassword(m_Screen, m_Document, "alice", "wrong", "a", "b");
            Assert.Equal("Wrong pass", Label3);
            Assert.Equal(before, File.ReadAllText(m_UsersFile));
        }

        [Fact]
        public void CaptionsAreTranslatedAndShowTheCurrentUser()
        {
            string languageFile = Path.Combine(m_Folder, "language.txt");
            File.WriteAllText(languageFile, "Close=Schliessen\n");
            Environment.SetEnvironmentVariable("LANGUAGE_FILE", languageFile);
            Program.ChangePassword(m_Screen, m_Document, "bob", "hunter2", "x", "x");

            var captions = Program.Captions(m_Screen);

            // Only "Close" has an entry in the language file; the other captions have none, and
            // the third shows bob because his successful change above made him the current user.
            Assert.Equal("Schliessen", captions["1ebf677d_d4be_4b39_8293_183d391d90e8"]);
            Assert.Equal("Change Password", captions["9eeba080_3e25_46c1_8d96_529b00c3e3b8"]);
            Assert.Equal("Current User: bob", captions["9636833f_9573_42a7_8772_42b98653c786"]);
        }

        [Fact]
        public void TheScreenHasNoScreenTags()
        {
            Assert.Null(m_Screen.getScreenTagValue("#Pump.Speed"));
        }

        [Fact]
        public void AHandlerIsAttachedOnceAndRemovedByMethodAndTarget()
        {
            IDocumentLogic logic = m_Screen;
            logic.RegisterOnScreenTagChanging(new ScreenTagChangingHandler(Count));
            // Registering the same method and target twice is expected to attach it once, so one
            // raise adds one call.
            logic.RegisterOnScreenTagChanging(new ScreenTagChangingHandler(Count));
            logic.RegisterOnScreenTagChanged(new ScreenTagChangedHandler(Count));
            logic.RegisterOnScreenTagChanged(new ScreenTagChangedHandler(Count));

            Raise("OnScreenTagChanging");
            Assert.Equal(1, m_Calls);
            Raise("OnScreenTagChanged");
            Assert.Equal(2, m_Calls);

            // A new delegate instance still matches, because delegates compare equal by method and
            // target.
            logic.UnregisterOnScreenTagChanging(new ScreenTagChangingHandler(Count));
            logic.UnregisterOnScreenTagChanged(new ScreenTagChangedHandler(Count));
            Raise("OnScreenTagChanging");
            Raise("OnScreenTagChanged");
            Assert.Equal(2, m_Calls);
        }

        [Fact]
        public void ClosingDisposesEveryControl()
        {
            m_Screen.Dispose();

            // Every control CreateDocument adds derives from ScriptObject, so the cast holds for
            // each value.
            Assert.All(m_Document.Objects.Values, control => Assert.True(((ScriptObject)control).Disposed));
        }
    }
}
