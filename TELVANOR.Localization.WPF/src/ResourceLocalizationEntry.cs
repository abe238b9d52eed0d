/*
 * Wraps one resource key and value in a ResXDataNode and pulls an identifier and a comment out of
 * a structured comment string on the way in. Each constructor is reached only through the
 * CreateResourceEntry factories and sends the name, value and comment through CreateResxDataNode.
 * That method builds the node and returns the identifier through an out parameter into this
 * class's own field. Id, Value and Comment then read straight from the node, and Identifier reads
 * from that field. The overrides have only getters, so a value set through the inherited setters
 * goes to the base fields, which these getters never read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;
namespace TELVANOR.Localization.WPF
{
    public class ResourceLocalizationEntry : LocalizationResourceEntry
    {
        #region Data Members
        /// <summary>
        /// Null only when the node-based constructor was given a null node, and every getter checks
        /// for that case.
        /// </summary>
        private ResXDataNode resxDataNode;
        /// <summary>
        /// Separate from the base class's private field of the same name, and set once by
        /// CreateResxDataNode.
        /// </summary>
        private string identifierField;
        #endregion

        #region Constructor

        private ResourceLocalizationEntry(string name, object value)
        {
            // The two-argument form passes an empty comment, so no identifier is found and the
            // node's comment stays empty.
            this.resxDataNode = CreateResxDataNode(name, value, string.Empty, out identifierField);

        }
        private ResourceLocalizationEntry(string name, object value, string comment)
        {
            this.resxDataNode = CreateResxDataNode(name, value, comment, out identifierField);

        }
        private ResourceLocalizationEntry(ResXDataNode resxDataNode)
        {
            if (resxDataNode != null)
            {
                AssemblyName[] reference = new AssemblyName[] { };
                // Builds a new node from the given node's name, resolved value and comment, so
                // that comment is parsed the same way as in the other constructors. The caller's
                // node is not kept.
                this.resxDataNode = CreateResxDataNode(resxDataNode.Name, resxDataNode.GetValue(reference), resxDataNode.Comment, out identifierField);
            }
        }
        #endregion

        #region Properties
        public override string Id
        {
            get
            {
                if (this.resxDataNode == null)
                {
                    return string.Empty;
                }
                return this.resxDataNode.Name;
            }
        }
        public override object Value
        {
            get
            {
                if (this.resxDataNode == null)
                {
                    return null;
                }
                // Resolves the value from the node on each read, passing an empty assembly list to
                // GetValue.
                return this.resxDataNode.GetValue(new AssemblyName[] { });
            }
        }
        public override string Comment
        {
            get
            {
                if (this.resxDataNode == null)
                {
                    return string.Empty;
                }
                return this.resxDataNode.Comment;
            }
        }
        public override string Identifier
        {
            get
            {
                // Never returns null, so an entry built from a null node reports an empty
                // identifier.
                if (this.identifierField == null)
                {
                    return string.Empty;
                }
                return this.identifierField;
            }
        }
        #endregion

        #region Methods
        public static ResourceLocalizationEntry CreateResourceEntry(string name, object value)
        {
            ResourceLocalizationEntry resourceEntry = null;
            // Returns null instead of throwing for an empty name or a null value, so callers that
            // add the result need to check for null.
            if (!string.IsNullOrEmpty(name) && value != null)
            {
                resourceEntry = new ResourceLocalizationEntry(name, value);
            }
            return resourceEntry;
        }

        public static ResourceLocalizationEntry CreateResourceEntry(string name, object value, string comment)
        {
            ResourceLocalizationEntry resourceEntry = null;
            if (!string.IsNullOrEmpty(name) && value != null)
            {
                // CreateResxDataNode splits the comment, so null is turned into an empty string
                // before it gets there.
                if (comment == null)
                {
                    comment = string.Empty;
                }
                resourceEntry = new ResourceLocalizationEntry(name, value, comment);
            }
            return resourceEntry;
        }

        public static ResourceLocalizationEntry CreateResourceEntry(ResXDataNode resxDataNode)
        {
            ResourceLocalizationEntry resourceEntry = null;
            if (resxDataNode != null)
            {
                resourceEntry = new ResourceLocalizationEntry(resxDataNode);
            }
            return resourceEntry;
        }

        private static ResXDataNode CreateResxDataNode(string name, object value, string comment, out string identifier)
        {
            string identifierValue = string.Empty;
            // The node keeps the original name as its key. The comment is kept only if a
            // "Comment=" part exists or it has no "key=value" parts, otherwise it becomes empty.
            string commentValue = name;
            string commentField = string.Empty;
            // The comment format is "&"-separated parts of "key=value", for example
            // "Identifier=BTN_OK&Comment=OK button". It gives identifier "BTN_OK" and comment "OK
            // button". A single part is parsed the same way.
            string[] commentEntries = comment.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            // An empty comment splits into no parts, so parsing is skipped and the identifier and
            // comment both stay empty.
            if (commentEntries.Length > 0)
            {
                try
                {
                    // Parts without "=" are dropped. Each key and value is split at the first "="
                    // and trimmed, so "Identifier = BTN_OK " gives key "Identifier" and value
                    // "BTN_OK".
                    Dictionary<string, string> dictionaryCommentEntries = commentEntries
                       .Where(part => part.Contains('='))
                       .Select(part => new string[] {
                part.Substring(0, part.IndexOf('=')).Trim(),
                part.Substring(part.IndexOf('=') + 1).Trim() })
                       .Where(part => part.Length == 2)
                       .ToDictionary(sp => sp[0], sp => sp[1]);
                    // Keys are matched case-sensitively, so a part like "identifier=X" is parsed
                    // into the dictionary but not used.
                    if (dictionaryCommentEntries.ContainsKey("Identifier"))
                    {
                        identifierValue = dictionaryCommentEntries["Identifier"];
                    }
                    if (dictionaryCommentEntries.ContainsKey("Comment"))
                    {
                        commentField = dictionaryCommentEntries["Comment"];
                    }
                    else if (dictionaryCommentEntries.Count == 0)
                    {
                        // For "Just a note", the only part has no "=", so the dictionary is empty
                        // and the whole text becomes the comment.
                        commentField = comment;
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    commentField = comment;
                }
                catch (ArgumentException)
                {
                    // ToDictionary throws on a repeated key. For "Comment=a&Comment=b" the whole
                    // raw string is kept as the comment and the identifier stays empty, because
                    // the dictionary is never built.
                    commentField = comment;
                }

            }

            ResXDataNode resxdataNode = new ResXDataNode(commentValue, value) { Comment = commentField };

            // Empty, not null, when no Identifier part was found.
            identifier = identifierValue;
            return resxdataNode;
        }
        #endregion

    }

}
