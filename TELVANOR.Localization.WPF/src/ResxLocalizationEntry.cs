using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;


namespace TELVANOR.Localization.WPF
{
    /// <summary>
    /// Entry read from or built for a .resx file. It wraps a ResXDataNode whose comment keeps only
    /// the "Comment=" part of the original.
    /// </summary>
    public class ResxLocalizationEntry : LocalizationResourceEntry
    {
        #region Data Members
        private ResXDataNode resxDataNode;
        private string identifierField;
        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new <code>ResxLocalizationEntry</code> with a given name and value but with an empty comment.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <exception cref="ArgumentNullException">if the <code>name</code> is null.</exception>
        /// <exception cref="ArgumentException">if the <code>name</code> is an empty string.</exception>
        private ResxLocalizationEntry(string name, object value)
        {
            string commentField = string.Empty;
            this.resxDataNode = CreateResxDataNode(name, value, string.Empty, out commentField, out identifierField);
            this.resxDataNode.Comment = commentField;

        }

        /// <summary>
        /// Instantiates a new <code>ResxLocalizationEntry</code> with a given name, value and comment.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <param name="comment">any comments dealing with the contents or context of the string.</param>
        /// <exception cref="ArgumentNullException">if the <code>name</code> is null.</exception>
        /// <exception cref="ArgumentException">if the <code>name</code> is an empty string.</exception>
        private ResxLocalizationEntry(string name, object value, string comment)
        {
            string commentField = string.Empty;
            this.resxDataNode = CreateResxDataNode(name, value, comment, out commentField, out identifierField);
            this.resxDataNode.Comment = commentField;

        }

        /// <summary>
        /// Instantiates a new <code>ResxLocalizationEntry</code> based on a given <code>ResXDataNode</code>.
        /// </summary>
        /// <param name="resxDataNode">the resx file represented as a node.</param>
        private ResxLocalizationEntry(ResXDataNode resxDataNode)
        {
            if (resxDataNode != null)
            {
                string commentField = string.Empty;
                this.resxDataNode = CreateResxDataNode(resxDataNode.Name, resxDataNode.GetValue(new System.Reflection.AssemblyName[] { }), resxDataNode.Comment, out commentField, out identifierField);
                this.resxDataNode.Comment = commentField;
            }
        }
        #endregion

        #region Properties
        public override string Id
        {
            // Throws if resxDataNode is null, which only the node constructor leaves possible,
            // when given null.
            get { return this.resxDataNode.Name; }
            set { this.resxDataNode.Name = value; }
        }
        public override string Identifier
        {
            // Null when the comment had no "Identifier=" part. Callers test it with IsNullOrEmpty.
            get { return this.identifierField; }
        }
        public override object Value
        {
            get
            {
                object returnValue = null;
                if (this.resxDataNode != null)
                {
                    returnValue = this.resxDataNode.GetValue(new System.Reflection.AssemblyName[] { });
                }
                return returnValue;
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
        public ResXDataNode ResXDataNode
        {
            get { return this.resxDataNode; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new <code>ResxLocalizationEntry</code> based on a given name and value but with an empty comment.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <returns>a <code>ResxLocalizationEntry</code> object representing the data with properties set.</returns>
        public static ResxLocalizationEntry CreateResourceEntry(string name, object value)
        {
            ResxLocalizationEntry resourceEntry = null;
            if (!string.IsNullOrEmpty(name) && value != null)
            {
                resourceEntry = new ResxLocalizationEntry(name, value);
            }
            return resourceEntry;
        }

        /// <summary>
        /// Creates a new <code>ResxLocalizationEntry</code> based on a given name, value and comment.
        /// </summary>
        /// <param name="name">the string or its identifier used for later lookups.</param>
        /// <param name="value">the target locale text.</param>
        /// <param name="comment">any comments dealing with the contents or context of the string.</param>
        /// <returns>a <code>ResxLocalizationEntry</code> object representing the data with properties set.</returns>
        public static ResxLocalizationEntry CreateResourceEntry(string name, object value, string comment)
        {
            ResxLocalizationEntry resourceEntry = null;
            if (!string.IsNullOrEmpty(name) && value != null)
            {
                if (comment == null)
                {
                    comment = string.Empty;
                }
                resourceEntry = new ResxLocalizationEntry(name, value, comment);
            }
            return resourceEntry;
        }

        /// <summary>
        /// Creates a new <code>ResxLocalizationEntry</code> based on a given ResX resource represented as a node.
        /// </summary>
        /// <param name="resxDataNode">the resx file represented as a node.</param>
        /// <returns>a <code>ResxLocalizationEntry</code> object representing the data with properties set.</returns>
        public static ResxLocalizationEntry CreateResourceEntry(ResXDataNode resxDataNode)
        {
            ResxLocalizationEntry resourceEntry = null;
            if (resxDataNode != null)
            {
                resourceEntry = new ResxLocalizationEntry(resxDataNode);
            }
            return resourceEntry;
        }

        private static ResXDataNode CreateResxDataNode(string name, object value, string comment, out string commentField, out string identifier)
        {
            string identifierValue = null;
            // Unlike the binary entry version, the whole comment is kept when it has no "Comment="
            // part. For example "a=1&b=2" stays as it is.
            string commentValue = comment;
            string[] commentEntries = comment.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            // A single part is never parsed, so "Identifier=X" on its own gives no identifier.
            if (commentEntries.Length > 1)
            {
                try
                {
                    Dictionary<string, string> dictionaryCommentEntries = commentEntries
                       .Where(part => part.Contains('='))
                       .Select(part => new string[] {
                part.Substring(0, part.IndexOf('=')).Trim(),
                part.Substring(part.IndexOf('=') + 1).Trim() })
                       .Where(part => part.Length == 2)
                       .ToDictionary(sp => sp[0], sp => sp[1]);
                    if (dictionaryCommentEntries.ContainsKey("Identifier"))
                    {
                        identifierValue = dictionaryCommentEntries["Identifier"];
                    }
                    if (dictionaryCommentEntries.ContainsKey("Comment"))
                    {
                        commentValue = dictionaryCommentEntries["Comment"];
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    commentValue = comment;
                }
                catch (ArgumentException)
                {
                    commentValue = comment;
                }

            }
            ResXDataNode resxDataNode = new ResXDataNode(name, value);
            resxDataNode.Comment = commentValue;
            identifier = identifierValue;
            commentField = commentValue;
            return resxDataNode;
        }
        #endregion


    }

}
