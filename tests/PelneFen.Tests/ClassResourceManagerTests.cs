/*
 * Checks ClassResourceManager lookups through each constructor, parenthesis stripping, empty
 * results on bad names or cultures, shortcut-key contents, and log4net error capture when
 * construction fails.
 */
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace PelneFen.Tests
{
    public class ClassResourceManagerTests
    {
        /// <summary>
        /// The library assembly, used as the resource source and to find the library's log4net
        /// repository.
        /// </summary>
        private static readonly Assembly m_objLibraryAssembly = typeof(ClassResourceManager).Assembly;

        [Fact]
        public void GetStringGivesTheResxTextThroughEachConstructor()
        {
            Assert.Equal("Search messages", new ClassResourceManager().GetString("Search", "en-US"));
            Assert.Equal("Export selected items", new ClassResourceManager(m_objLibraryAssembly).GetString("Export", "en-US"));
            Assert.Equal("Refresh the view", new ClassResourceManager("MailExaminer.MailExaminer", m_objLibraryAssembly).GetString("Refresh", "en-US"));
        }

        [Fact]
        public void GetStringStripsParenthesesAndGivesEmptyOnFailure()
        {
            ClassResourceManager objResourceManager = new ClassResourceManager();
            // A key wrapped in parentheses must resolve to the same text as the bare key.
            Assert.Equal(objResourceManager.GetString("Search", "en-US"), objResourceManager.GetString("(Search)", "en-US"));
            // Unknown base names and invalid cultures both yield an empty string rather than an
            // exception.
            Assert.Equal("", new ClassResourceManager("Nope.Nope", m_objLibraryAssembly).GetString("Search", "en-US"));
            Assert.Equal("", objResourceManager.GetString("Search", "not a culture!"));
        }

        [Fact]
        public void ConstructorFillsShortcutKeysWithSummedCodes()
        {
            Dictionary<int, string> dictExpected = new Dictionary<int, string> { { 116, "Refresh" }, { 131142, "Search" }, { 196677, "Export" } };
            // Exactly these three entries must be present.
            Assert.Equal(dictExpected, new ClassResourceManager().m_dictShortcutKeys);
        }

        [Fact]
        public void ConstructorErrorIsLoggedAndGetStringGivesEmpty()
        {
            MemoryAppender objAppender = new MemoryAppender();
            // Routes the library repository's log events into memory so the constructor's error
            // can be inspected.
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(m_objLibraryAssembly), objAppender);

            // A null base name makes construction fail; the failure is logged, not thrown.
            ClassResourceManager objResourceManager = new ClassResourceManager(null, m_objLibraryAssembly);

            Assert.Contains(objAppender.GetEvents(), e => e.Level == Level.Error && e.RenderedMessage.Contains("Exception Message"));
            Assert.Equal("", objResourceManager.GetString("Search", "en-US"));
        }
    }
}
