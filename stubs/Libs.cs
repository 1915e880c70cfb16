// Stand-in for the runtime that loads the screen: its function library, with a user store in a
// text file and the runtime's output log on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace PHIFunctionLibrary
{
    public static class Libs
    {
        /// <summary>
        /// The users, one line a user, "user;password;profile" (profile optional), in the file at
        /// the path in USERS_FILE, by default users.txt in the working folder.
        /// </summary>
        public static class SVSecurity
        {
            static string UsersFile
            {
                get
                {
                    return Environment.GetEnvironmentVariable("USERS_FILE") ?? "users.txt";
                }
            }

            static List<string[]> ReadUsers()
            {
                return File.ReadAllLines(UsersFile).Where(line => line.Trim() != "").Select(line => line.Split(';')).ToList();
            }

            static string[] FindUser(List<string[]> users, string user)
            {
                return users.Find(fields => fields[0] == user);
            }

            /// <summary>
            /// The user names in file order.
            /// </summary>
            public static List<string> AllUsers()
            {
                return ReadUsers().Select(fields => fields[0]).ToList();
            }

            /// <summary>
            /// 0 accepted, 1 user not found, 2 wrong password. An accepted user becomes the
            /// CURRENTUSER tag.
            /// </summary>
            public static int Login(string user, string pass)
            {
                string[] fields = FindUser(ReadUsers(), user);
                if (fields == null)
                {
                    return 1;
                }
                if (fields[1] != pass)
                {
                    return 2;
                }
                Kernel.Tag.ViewerTagManager.SetTagValue("CURRENTUSER", user);
                return 0;
            }

            /// <summary>
            /// The user's profile, or null.
            /// </summary>
            public static string GetUserProfile(string user)
            {
                string[] fields = FindUser(ReadUsers(), user);
                return fields != null && fields.Length > 2 ? fields[2] : null;
            }

            /// <summary>
            /// Writes the new password into the file; false for an unknown user.
            /// </summary>
            public static bool ChangeUserPassword(string user, string pass)
            {
                List<string[]> users = ReadUsers();
                string[] fields = FindUser(users, user);
                if (fields == null)
                {
                    return false;
                }
                fields[1] = pass;
                File.WriteAllLines(UsersFile, users.Select(f => string.Join(";", f)));
                return true;
            }
        }

        public static class SVApplications
        {
            /// <summary>
            /// Writes a line to the output log, which is standard output here.
            /// </summary>
            public static void Output(string text)
            {
                Console.WriteLine(text);
            }

            public static void Sleep(int milliseconds)
            {
                Thread.Sleep(milliseconds);
            }
        }
    }
}
