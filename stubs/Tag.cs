// Stand-in for the runtime that loads the screen: its tags and the values that it keeps for them.
using System.Collections.Generic;
using Kernel.Function;

namespace Kernel.Tag
{
    /// <summary>
    /// A screen tag as the runtime hands it over.
    /// </summary>
    public class ScriptTagWrapper
    {
        public string _Name;
    }

    public static class ScreenTagItem
    {
        /// <summary>
        /// The runtime reference of a tag alias, which here is the alias itself.
        /// </summary>
        public static string NormalizeRuntimeCall(string alias)
        {
            return alias;
        }
    }

    public interface ITagProperty
    {
        ScriptVar ValueScript { get; }
    }

    /// <summary>
    /// Keeps the runtime's tag values by tag name.
    /// </summary>
    public static class ViewerTagManager
    {
        static readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        /// <summary>
        /// A property for the tag named before ';' whose value is read anew each time.
        /// </summary>
        public static ITagProperty GetTagProperty(string tagExpr, bool runtime)
        {
            return new TagProperty(tagExpr.Split(';')[0]);
        }

        public static void SetTagValue(string tagName, string value)
        {
            m_Values[tagName] = value;
        }

        class TagProperty : ITagProperty
        {
            readonly string m_Name;

            public TagProperty(string name)
            {
                m_Name = name;
            }

            public ScriptVar ValueScript
            {
                get
                {
                    return m_Values.TryGetValue(m_Name, out string value) ? value : "";
                }
            }
        }
    }
}
