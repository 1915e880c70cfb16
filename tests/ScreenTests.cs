using System;
using System.IO;
using Example;
using Graphics;
using Graphics.Objects.ScriptObjects;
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
        readonly GDocumentWrapper m_Document = Program.CreateDocument();
        readonly ScrChangeUserPassTpl01 m_Screen;

        public ScreenTests()
        {
            m_UsersFile = Path.Combine(m_Folder, "users.txt");
            File.WriteAllText(m_UsersFile, "alice;secret;Operator\nbob;hunter2\n");
            Environment.SetEnvironmentVariable("USERS_FILE", m_UsersFile);
            Environment.SetEnvironmentVariable("LANGUAGE_FILE", null);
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

        [Fact]
        public void ChangingThePasswordWritesItAndClearsTheBoxes()
        {
            Program.ChangePassword(m_Screen, m_Document, "alice", "secret", "new1", "new1");

            Assert.Equal("Changing alice pass successfully", Label3);
            Assert.Equal("alice;new1;Operator\nbob;hunter2\n", File.ReadAllText(m_UsersFile));
            foreach (string box in new[] { "TextBox1", "TextBox2", "TextBox3" })
            {
                Assert.Equal("", ((TextBox)m_Document.Objects[box]).Text);
            }
        }
    }
}
