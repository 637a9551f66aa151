/*
 * Tests the static FileViewerManager, which keeps a message and a layout panel per token string.
 * The manager's state is static and shared across all tests in the run, so each test uses its own
 * "FileViewerManagerTests." token to avoid reading another test's entries. Unknown, empty and null
 * tokens all fall back to one shared empty message, and empty tokens are never stored.
 */
using DevExpress.Xpf.Docking;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class FileViewerManagerTests
    {
        [Fact]
        public void GetModuleMessage_UnknownOrEmptyTokenGivesTheSharedEmptyMessage()
        {
            // A token nothing has set returns a message object rather than null, with no Path.
            var unknown = FileViewerManager.GetModuleMessage("FileViewerManagerTests.Unknown");

            Assert.NotNull(unknown);
            Assert.Null(unknown.Path);
            // Same instance, not just an equal one, so callers all share one fallback message.
            Assert.Same(unknown, FileViewerManager.GetModuleMessage(string.Empty));
            Assert.Same(unknown, FileViewerManager.GetModuleMessage(null));
        }

        [Fact]
        public void SetModuleMessage_KeepsTheLastMessageOfEachToken()
        {
            var first = new FileViewerMessage { Path = "a.txt" };
            var last = new FileViewerMessage { Path = "b.txt" };

            FileViewerManager.SetModuleMessage("FileViewerManagerTests.Module", first);
            // A second set on the same token replaces the first rather than adding to it.
            FileViewerManager.SetModuleMessage("FileViewerManagerTests.Module", last);

            Assert.Same(last, FileViewerManager.GetModuleMessage("FileViewerManagerTests.Module"));
        }

        [Fact]
        public void SetModuleMessage_EmptyTokenIsNotStored()
        {
            var message = new FileViewerMessage { Path = "c.txt" };

            FileViewerManager.SetModuleMessage(string.Empty, message);

            // MessagePool is checked directly because a lookup of the empty token would return the
            // fallback and not prove whether anything was stored.
            Assert.False(FileViewerManager.MessagePool.ContainsKey(string.Empty));
            Assert.NotSame(message, FileViewerManager.GetModuleMessage(string.Empty));
        }

        [Fact]
        public void GetModuleLayoutPanel_GivesThePanelSetForTheTokenAndNullForAnUnknownOne()
        {
            var panel = new LayoutPanel();

            // The setter is spelled SetModuelLayoutPanel while the getter is GetModuleLayoutPanel.
            FileViewerManager.SetModuelLayoutPanel("FileViewerManagerTests.Panel", panel);

            Assert.Same(panel, FileViewerManager.GetModuleLayoutPanel("FileViewerManagerTests.Panel"));
            Assert.Null(FileViewerManager.GetModuleLayoutPanel("FileViewerManagerTests.NoPanel"));
        }
    }
}
