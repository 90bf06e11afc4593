/*
 * Tests a toolbar's tools collections against a manager that owns the root tools A, B, C and D. A
 * toolbar's Tools collection adds and inserts by key: it looks the key up in the manager's Tools
 * or MergedTools and adds a new instance that shares the root tool's SharedProps. Other tests
 * cover ranges and their order, the error on a missing key, removal, and the typed enumerator.
 * Others cover a toolbar listing other toolbars' bumped tools, merged-tools lookup by interned key
 * and type, and the NonInheritedTools view. xUnit builds a new instance for each test, so every
 * test starts from the same four root tools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Infragistics.Tests
{
    public class ToolsCollectionTests
    {
        private readonly UltraToolbarsManager m_manager = new UltraToolbarsManager();
        private readonly UltraToolbarBase m_toolbar;

        public ToolsCollectionTests()
        {
            m_manager.Tools.AddRange(new ToolBase[] { new ButtonTool("A"), new ButtonTool("B"), new ButtonTool("C"), new ButtonTool("D") });
            // The toolbar gets its manager set, which adding by key requires.
            m_toolbar = new UltraToolbarBase("Main") { ToolbarsManager = m_manager };
        }

        private static string Keys(IEnumerable<ToolBase> tools)
        {
            // Joins the keys with commas, so an order can be asserted as a single string.
            return string.Join(",", tools.Select(t => t.Key));
        }

        private static IEnumerable<ToolBase> Listed(ToolsCollection tools)
        {
            // Walks the collection through its own foreach enumeration instead of its indexer.
            foreach (ToolBase tool in tools)
                yield return tool;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AddToolAndInsertToolTakeAnInstanceOfTheManagersToolOfThatKey(bool merged)
        {
            // Both the plain and the merged source are tried; in the merged case a tool M is first
            // added there so the lookup has something to find.
            ToolsCollectionBase source = merged ? (ToolsCollectionBase)m_manager.MergedTools : m_manager.Tools;
            if (merged)
                source.Add(new ButtonTool("M"));
            ToolBase root = merged ? source["M"] : source["C"];

            // A lowercase key still finds the root tool, so the lookup ignores case.
            ToolBase added = m_toolbar.Tools.AddTool(root.Key.ToLowerInvariant(), merged);
            ToolBase inserted = m_toolbar.Tools.InsertTool(0, root.Key, merged);

            Assert.Equal(root.Key, added.Key);
            Assert.NotSame(root, added);
            Assert.Same(root.SharedProps, added.SharedProps);
            Assert.Same(root.SharedProps, inserted.SharedProps);
            Assert.Same(inserted, m_toolbar.Tools[0]);
            // Inserting at 0 pushes the tool added earlier to index 1.
            Assert.Same(added, m_toolbar.Tools[1]);
            Assert.Same(m_manager, added.ToolbarsManager);
        }

        [Fact]
        public void RangesKeepTheirOrder()
        {
            m_toolbar.Tools.AddToolRange(new[] { "A", "D" });
            // A,D followed by B,C inserted at index 1 gives A,B,C,D.
            m_toolbar.Tools.InsertToolRange(1, new[] { "B", "C" });

            Assert.Equal("A,B,C,D", Keys(Listed(m_toolbar.Tools)));
        }

        [Fact]
        public void AMissingKeyThrowsAndLeavesTheEarlierToolsAdded()
        {
            ArgumentException e = Assert.Throws<ArgumentException>(() => m_toolbar.Tools.AddToolRange(new[] { "A", "X", "B" }));

            Assert.Contains("'X'", e.Message);
            // Adding stops at the first missing key: A stays, B is never added, and nothing is
            // rolled back.
            Assert.Equal("A", Keys(Listed(m_toolbar.Tools)));
        }

        [Fact]
        public void AddingByKeyWithoutAManagerThrows()
        {
            UltraToolbarBase loose = new UltraToolbarBase("Loose");

            Assert.Throws<InvalidOperationException>(() => loose.Tools.AddTool("A"));
            // A popup menu created outside any manager fails the same way.
            Assert.Throws<InvalidOperationException>(() => new PopupMenuTool("Menu").Tools.AddTool("A"));
        }

        [Fact]
        public void RemoveRemoveAtAndClear()
        {
            ToolsCollection tools = m_toolbar.Tools;
            tools.AddToolRange(new[] { "A", "B", "C", "D" });

            tools.Remove(tools[1]);
            tools.RemoveAt(0);
            // Removing B leaves A,C,D, and RemoveAt(0) then drops A.
            Assert.Equal("C,D", Keys(Listed(tools)));

            tools.Clear();
            Assert.Empty(tools);
        }

        [Fact]
        public void ToolEnumeratorWalksTheToolsInOrder()
        {
            m_toolbar.Tools.AddToolRange(new[] { "D", "A", "C" });

            List<ToolBase> walked = new List<ToolBase>();
            using (ToolEnumerator enumerator = m_toolbar.Tools.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    walked.Add(enumerator.Current);
                // MoveNext keeps returning false past the end.
                Assert.False(enumerator.MoveNext());
            }

            Assert.Equal("D,A,C", Keys(walked));
            // The enumerator yields the stored instances, not copies.
            Assert.Same(m_toolbar.Tools[1], walked[1]);
        }

        [Fact]
        public void ABumpedToolsToolbarHoldsTheBumpedToolsOfItsRootToolbarsInOrder()
        {
            UltraToolbarBase first = new UltraToolbarBase("First") { ToolbarsManager = m_manager };
            UltraToolbarBase second = new UltraToolbarBase("Second") { ToolbarsManager = m_manager };
            first.Tools.AddToolRange(new[] { "A", "B", "C" });
            second.Tools.AddToolRange(new[] { "D", "A" });
            first.Tools[0].BumpedFromToolbar = true;
            first.Tools[2].BumpedFromToolbar = true;
            second.Tools[1].BumpedFromToolbar = true;

            UltraToolbarBase bumped = new UltraToolbarBase("More")
            {
                ToolbarsManager = m_manager,
                BumpedToolsOnly = true,
                RootToolbars = new List<UltraToolbarBase> { first, second },
            };

            // Bumped tools come from the root toolbars in list order, and within each toolbar in
            // tool order: A and C from First, then A from Second.
            Assert.Equal("A,C,A", Keys(Listed(bumped.Tools)));
            // The entry is the second toolbar's own instance.
            Assert.Same(second.Tools[1], bumped.Tools[2]);
        }

        [Fact]
        public void MergedToolsFindAToolByItsInternedLowercaseKeyAndType()
        {
            ButtonTool button = new ButtonTool("Save");
            PopupMenuTool menu = new PopupMenuTool("Save");
            m_manager.MergedTools.AddRange(new ToolBase[] { menu, button });
            string interned = string.Intern("save");

            // Two tools share the key Save and are told apart by their type ID.
            Assert.Same(button, m_manager.MergedTools[interned, button.UnderlyingToolTypeID]);
            Assert.Same(menu, m_manager.MergedTools[interned, menu.UnderlyingToolTypeID]);
            // An equal but separately allocated string finds nothing, so the lookup matches the
            // key string by reference and needs the interned lowercase form.
            Assert.Null(m_manager.MergedTools[new string("save".ToCharArray()), button.UnderlyingToolTypeID]);
            Assert.Null(m_manager.MergedTools[string.Intern("open"), button.UnderlyingToolTypeID]);
        }

        [Fact]
        public void NonInheritedToolsListOnlyTheToolsThatAreNotInherited()
        {
            ToolsCollection tools = m_toolbar.Tools;
            tools.AddToolRange(new[] { "A", "B", "C", "D" });
            tools[0].IsInstanceInherited = true;
            tools[2].IsInstanceInherited = true;
            NonInheritedTools nonInherited = new NonInheritedTools(tools);

            ToolBase[] copied = new ToolBase[3];
            nonInherited.CopyTo(copied, 1);
            List<ToolBase> walked = new List<ToolBase>();
            foreach (ToolBase tool in nonInherited)
                walked.Add(tool);

            Assert.Equal(2, nonInherited.Count);
            Assert.Same(tools[3], nonInherited[1]);
            // An index past the end gives null instead of throwing.
            Assert.Null(nonInherited[2]);
            Assert.Equal("B,D", Keys(walked));
            // CopyTo starts at offset 1, leaving slot 0 untouched as null.
            Assert.Equal(new[] { null, tools[1], tools[3] }, copied);

            // Clear removes only the non-inherited tools from the underlying collection, leaving A
            // and C in place.
            nonInherited.Clear();
            Assert.Equal("A,C", Keys(Listed(tools)));
            Assert.Empty(nonInherited);
        }
    }
}
