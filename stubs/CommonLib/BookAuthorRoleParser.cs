// Stand-in for the maker's CommonLib.BookAuthorRoleParser library (AuthorRole, BookAuthorRoleParser,
// BookAuthorRoleFill), written from its callers: splits a book's author credit into roles by the
// keyword rules it is given (role keywords after or before the names, name adverbs, country and
// dynasty prefixes, replacements, title rules).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CommonLib.BookAuthorRoleParser
{
    /// <summary>
    /// The roles of an author credit; the values are the AuthorRoleID of the rule tables. The callers
    /// name the roles in three vocabularies, all aliases of the same values.
    /// </summary>
    public enum AuthorRole
    {
        unkown = 0, 原始责任者 = unkown,
        Writer = 1, ARWriter = Writer, 作者 = Writer,
        BookEditor = 2, AREditor = BookEditor, 编者 = BookEditor,
        ChiefEditor = 3, ARChiefEditor = ChiefEditor, 主编 = ChiefEditor,
        Checker = 4, ARChecker = Checker, 校对 = Checker,
        Photographer = 5, ARPhotographer = Photographer, 摄影 = Photographer,
        Tidier = 6, ARTidier = Tidier, 整理 = Tidier,
        Dictate = 7, ARDictator = Dictate, 口述 = Dictate,
        Rewriter = 8, ARRewriter = Rewriter, 改编 = Rewriter,
        Translator = 9, ARTranslator = Translator, 译者 = Translator,
        Illustrator = 10, ARPainter = Illustrator, 绘图 = Illustrator,
        OtherAuthor = 11, AROtherAuthor = OtherAuthor, 其他 = OtherAuthor
    }

    public class BookAuthorRoleParser
    {
        internal static readonly AuthorRole[] Roles = Enum.GetValues(typeof(AuthorRole)).Cast<AuthorRole>().Distinct().ToArray();
        internal static readonly char[] NameSeparators = { ',', '，', '、' };
        private static readonly char[] GroupSeparators = { ';', '；' };
        private static readonly char[] PrefixDelimiters = { ':', '：', '/' };
        private const string OpenBrackets = "(（[【〔";
        private const string CloseBrackets = ")）]】〕";

        // role keywords written after the names ("张三著") and before them ("主编：张三")
        private readonly List<KeyValuePair<string, AuthorRole>> roleMap1 = new List<KeyValuePair<string, AuthorRole>>();
        private readonly List<KeyValuePair<string, AuthorRole>> roleMap2 = new List<KeyValuePair<string, AuthorRole>>();
        private readonly List<string> authorKeywords = new List<string>();
        private readonly Dictionary<string, string> countries = new Dictionary<string, string>();
        private readonly Dictionary<string, string> dynasties = new Dictionary<string, string>();
        private readonly List<KeyValuePair<string, string>> replaces = new List<KeyValuePair<string, string>>();
        private readonly List<Tuple<AuthorRole, string, string>> titleRoles = new List<Tuple<AuthorRole, string, string>>();

        /// <summary>The title of the book whose credit is parsed next.</summary>
        public string BookTitle { get; set; }

        /// <summary>Whether the last parse found a role keyword in the title (by the title rules).</summary>
        public bool ContainRoleKeyWord { get; private set; }

        public void AddRoleMap1(AuthorRole role, string keyword)
        {
            if (!string.IsNullOrEmpty(keyword))
                roleMap1.Add(new KeyValuePair<string, AuthorRole>(keyword, role));
        }

        public void AddRoleMap2(AuthorRole role, string keyword)
        {
            if (!string.IsNullOrEmpty(keyword))
                roleMap2.Add(new KeyValuePair<string, AuthorRole>(keyword, role));
        }

        /// <summary>A word that follows a name without being part of it ("等").</summary>
        public void AddAuthorKeyword(string keyword)
        {
            if (!string.IsNullOrEmpty(keyword))
                authorKeywords.Add(keyword);
        }

        public void AddCountryItem(string country, string changeTo)
        {
            countries[country.Trim()] = changeTo.Trim();
        }

        public void AddDynastyItem(string dynasty, string changeTo)
        {
            dynasties[dynasty.Trim()] = changeTo.Trim();
        }

        public void AddToReplaceString(string toReplace, string replacement)
        {
            if (!string.IsNullOrEmpty(toReplace))
                replaces.Add(new KeyValuePair<string, string>(toReplace, replacement ?? ""));
        }

        /// <summary>A title containing contain (and not exclude) gives the names without a role keyword the role roleId.</summary>
        public void AddBookTitleRoleMap(int roleId, string contain, string exclude)
        {
            if (!string.IsNullOrEmpty(contain))
                titleRoles.Add(Tuple.Create((AuthorRole)roleId, contain, exclude ?? ""));
        }

        /// <summary>
        /// Every role with its names joined by ","; unkown holds the text as given. Groups end at ";"
        /// or at a word ending with a role keyword; a group without one takes the title's role, else Writer.
        /// </summary>
        public Dictionary<AuthorRole, string> ParseAllRoleValue(string oriAuthor)
        {
            Dictionary<AuthorRole, List<string>> names = Roles.ToDictionary(r => r, r => new List<string>());
            AuthorRole bare = AuthorRole.Writer;
            string title = BookTitle ?? "";
            Tuple<AuthorRole, string, string> rule = titleRoles.FirstOrDefault(t => title.Contains(t.Item2) && (t.Item3 == "" || !title.Contains(t.Item3)));
            ContainRoleKeyWord = rule != null;
            if (rule != null)
                bare = rule.Item1;

            foreach (string segment in Replace(oriAuthor ?? "").Split(GroupSeparators))
            {
                List<string> group = new List<string>();
                AuthorRole? groupRole = null;
                foreach (string word in segment.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    string token = word;
                    KeyValuePair<string, AuthorRole>? pre = Longest(roleMap2, kw => token.Length > kw.Length && token.StartsWith(kw, StringComparison.Ordinal) && PrefixDelimiters.Contains(token[kw.Length]));
                    if (pre != null)
                    {
                        AddGroup(names, group, groupRole ?? bare);
                        groupRole = pre.Value.Value;
                        token = token.Substring(pre.Value.Key.Length + 1);
                    }
                    KeyValuePair<string, AuthorRole>? post = Longest(roleMap1, kw => token.EndsWith(kw, StringComparison.Ordinal));
                    if (post != null)
                    {
                        group.Add(token.Substring(0, token.Length - post.Value.Key.Length));
                        AddGroup(names, group, post.Value.Value);
                        groupRole = null;
                    }
                    else
                        group.Add(token);
                }
                AddGroup(names, group, groupRole ?? bare);
            }

            Dictionary<AuthorRole, string> result = names.ToDictionary(p => p.Key, p => string.Join(",", p.Value));
            result[AuthorRole.unkown] = oriAuthor;
            return result;
        }

        /// <summary>The names of a credit field cleaned up (replacements, prefixes, name adverbs), without repeats, joined by ",".</summary>
        public string FormatAuthorInfo(string src)
        {
            if (string.IsNullOrWhiteSpace(src))
                return src;
            List<string> list = new List<string>();
            foreach (string part in Replace(src).Split(NameSeparators.Concat(GroupSeparators).ToArray()))
            {
                string name = FormatName(part);
                if (name != "" && !list.Contains(name))
                    list.Add(name);
            }
            return string.Join(",", list);
        }

        private static KeyValuePair<string, AuthorRole>? Longest(List<KeyValuePair<string, AuthorRole>> map, Func<string, bool> match)
        {
            KeyValuePair<string, AuthorRole>? best = null;
            foreach (KeyValuePair<string, AuthorRole> item in map)
                if (match(item.Key) && (best == null || item.Key.Length > best.Value.Key.Length))
                    best = item;
            return best;
        }

        private string Replace(string text)
        {
            foreach (KeyValuePair<string, string> item in replaces)
                text = text.Replace(item.Key, item.Value);
            return text;
        }

        private void AddGroup(Dictionary<AuthorRole, List<string>> names, List<string> group, AuthorRole role)
        {
            foreach (string part in string.Join(" ", group).Split(NameSeparators))
            {
                string name = FormatName(part);
                if (name != "" && !names[role].Contains(name))
                    names[role].Add(name);
            }
            group.Clear();
        }

        /// <summary>"(英国)张三等" → "[英]张三": the bracketed country or dynasty mapped, name adverbs cut off the end.</summary>
        private string FormatName(string part)
        {
            string name = part.Trim();
            string prefix = "";
            int close = name.Length > 0 && OpenBrackets.IndexOf(name[0]) >= 0 ? name.IndexOfAny(CloseBrackets.ToCharArray()) : -1;
            if (close > 0)
            {
                string inner = name.Substring(1, close - 1).Trim();
                string changeTo;
                if (countries.TryGetValue(inner, out changeTo) || dynasties.TryGetValue(inner, out changeTo))
                    inner = changeTo;
                prefix = "[" + inner + "]";
                name = name.Substring(close + 1).Trim();
            }
            bool cut = true;
            while (cut)
            {
                cut = false;
                foreach (string kw in authorKeywords)
                    if (name.EndsWith(kw, StringComparison.Ordinal))
                    {
                        name = name.Substring(0, name.Length - kw.Length).TrimEnd();
                        cut = true;
                    }
            }
            return name == "" ? "" : prefix + name;
        }
    }

    public static class BookAuthorRoleFill
    {
        /// <summary>
        /// True when one person (a country or dynasty prefix aside) stands under more than one role;
        /// results gives each such name with its roles.
        /// </summary>
        public static bool CheckBookAuthorRoleConflict(Dictionary<AuthorRole, string> roles, out Dictionary<string, List<AuthorRole>> results)
        {
            Dictionary<string, List<AuthorRole>> byName = new Dictionary<string, List<AuthorRole>>();
            foreach (KeyValuePair<AuthorRole, string> item in roles)
            {
                foreach (string part in (item.Value ?? "").Split(',', '，', '、', ';', '；'))
                {
                    string name = Regex.Replace(part.Trim(), @"^[(（\[【〔][^)）\]】〕]*[)）\]】〕]", "").Trim();
                    if (name == "")
                        continue;
                    List<AuthorRole> list;
                    if (!byName.TryGetValue(name, out list))
                        byName[name] = list = new List<AuthorRole>();
                    if (!list.Contains(item.Key))
                        list.Add(item.Key);
                }
            }
            results = byName.Where(p => p.Value.Count > 1).ToDictionary(p => p.Key, p => p.Value);
            return results.Count > 0;
        }
    }
}
