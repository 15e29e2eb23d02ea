/*
 * Looks up localized strings by name and culture through a .NET ResourceManager, and at
 * construction also loads a table of keyboard shortcut codes from an XML file. Each constructor
 * gets a logger, creates the ResourceManager for a resource base name and assembly, and then calls
 * ReadKeyCommands to fill m_dictShortcutKeys. Errors during construction are logged, not thrown,
 * so an instance can end up with a null ResourceManager and an empty shortcut table. GetString
 * removes parentheses from the name before the lookup and returns an empty string on any failure.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace PelneFen
{
    public class ClassResourceManager
    {
        public ILog m_objLogFile;
        public ResourceManager p_objResourceManager;
        public string CLASS_NAME;
        public static string setLanguage;
        /// <summary>
        /// Maps a summed command code to its command name, filled only by ReadKeyCommands.
        /// </summary>
        public Dictionary<int, string> m_dictShortcutKeys;

        static ClassResourceManager()
        {
            setLanguage = "en-US";
        }

        public ClassResourceManager()
        {
            m_objLogFile = LogManager.GetLogger("ClassResourceManager class");
            this.CLASS_NAME = "ClassResourceManager";
            this.m_dictShortcutKeys = new Dictionary<int, string>();
            try
            {                
                // If this constructor throws, ReadKeyCommands is skipped and the shortcut table
                // stays empty.
                this.p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", Assembly.GetExecutingAssembly());
                this.ReadKeyCommands();
            }
            catch (Exception e)
            {
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + e.Message);
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + e.StackTrace);
            }
        }

        /// <summary>
        /// Same as the parameterless constructor, except the caller chooses which assembly holds
        /// the resources.
        /// </summary>
        public ClassResourceManager(Assembly p_objExecutingAssembly)
        {
            this.m_objLogFile = LogManager.GetLogger("ClassResourceManager class");
            this.CLASS_NAME = "ClassResourceManager";
            this.m_dictShortcutKeys = new Dictionary<int, string>();
            try
            {
                this.p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", p_objExecutingAssembly);
                this.ReadKeyCommands();
            }
            catch (Exception e)
            {
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + e.Message);
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + e.StackTrace);
            }
        }

        /// <summary>
        /// Caller supplies both the resource base name and the assembly.
        /// </summary>
        public ClassResourceManager(string p_strFullyQualiFiedNameSpace, Assembly p_objExecutingAssembly)
        {
            this.m_objLogFile = LogManager.GetLogger("ClassResourceManager class");
            this.CLASS_NAME = "ClassResourceManager";
            this.m_dictShortcutKeys = new Dictionary<int, string>();
            try
            {
                this.p_objResourceManager = new ResourceManager(p_strFullyQualiFiedNameSpace, p_objExecutingAssembly);
                this.ReadKeyCommands();
            }
            catch (Exception e)
            {
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + e.Message);
                this.m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + e.StackTrace);
            }
        }

        /// <summary>
        /// If the culture name is invalid or the ResourceManager is null, the exception is caught
        /// and "" is returned. If the name is missing from every culture, ResourceManager returns
        /// null rather than "".
        /// </summary>
        public string GetString(string p_strName, string p_strSelectedLanguage)
        {
            try
            {
                if (p_strName.Contains("(") || p_strName.Contains(")"))
                {
                    // For example, "Save (All)" is looked up as "Save All".
                    p_strName = p_strName.Replace("(", "");
                    p_strName = p_strName.Replace(")", "");
                }

                CultureInfo ci = new CultureInfo(p_strSelectedLanguage);
                return this.p_objResourceManager.GetString(p_strName, ci);
            }
            catch (Exception)
            {
                return "";
            }
        }

        internal void ReadKeyCommands()
        {
            XmlDocument _objXmlDocument = new XmlDocument();
            // With no resolver, the document loads without fetching external DTDs or entities.
            _objXmlDocument.XmlResolver = null;
            try
            {
                // The path is built from the assembly that contains this class, not from the
                // assembly passed to a constructor. If the file is absent, the table stays empty.
                string strAppPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "XML", "KeyCommands.xml");
                if (!File.Exists(strAppPath))
                    return;

                _objXmlDocument.Load(strAppPath);
                // Only the first Commands element is read. If there is none, the indexer gives
                // null, and the resulting exception is swallowed by the outer catch.
                XmlNode objXmlNode = _objXmlDocument.GetElementsByTagName("Commands")[0];
                int intCommandCode = 0;
                foreach (XmlNode objChildNode in objXmlNode.ChildNodes)
                {
                    // A bad entry, such as one with a missing name or code attribute or a
                    // non-numeric code, is skipped without stopping the rest.
                    try
                    {
                        // Reset so an entry whose child count matches no case gets 0 rather than
                        // the previous entry's code.
                        intCommandCode = 0;
                        string strCommandName = objChildNode.Attributes["name"].Value;
                        if (objChildNode.ChildNodes != null)
                        {
                            // The code is the sum of the children's code attributes, for up to
                            // four children. For example, children with codes 2 and 5 give 7. Any
                            // child without attributes, such as a comment node, makes the entry
                            // fail and be skipped.
                            switch (objChildNode.ChildNodes.Count)
                            {
                                case 1:
                                    intCommandCode = int.Parse(objChildNode.ChildNodes[0].Attributes["code"].Value);
                                    break;
                                case 2:
                                    intCommandCode = int.Parse(objChildNode.ChildNodes[0].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[1].Attributes["code"].Value);
                                    break;
                                case 3:
                                    intCommandCode = int.Parse(objChildNode.ChildNodes[0].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[1].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[2].Attributes["code"].Value);
                                    break;
                                case 4:
                                    intCommandCode = int.Parse(objChildNode.ChildNodes[0].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[1].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[2].Attributes["code"].Value) + int.Parse(objChildNode.ChildNodes[3].Attributes["code"].Value);
                                    break;
                            }
                        }

                        // The first entry for a code wins. Later entries with the same code,
                        // including further zero codes, are ignored.
                        if (!this.m_dictShortcutKeys.ContainsKey(intCommandCode))
                        {
                            this.m_dictShortcutKeys.Add(intCommandCode, strCommandName);
                        }
                    }
                    catch (Exception)
                    { }
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
