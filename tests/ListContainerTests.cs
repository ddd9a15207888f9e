using Xunit;
using static ShortCutHelper.ListContainer;

namespace ShortCutHelper.Tests
{
    public class ListContainerTests
    {
        [Fact]
        public void ColumnsOpenWhenTitlesOrEntriesNoLongerFit()
        {
            var container = new ListContainer();

            // 60 units left: a title still fits, then an entry with 20 left; with none left the
            // next entry opens a column.
            container.Lists[0].CountHeight = 540;
            container.AddItem(new KeyItemTitle("编辑"));
            container.AddItem(new KeyItemContent("Ctrl+C", "复制"));
            Assert.Equal(0, container.ListPoint);
            Assert.Equal(600, container.Lists[0].CountHeight);
            container.AddItem(new KeyItemContent("Ctrl+V", "粘贴"));
            Assert.Equal(1, container.ListPoint);
            Assert.Equal(20, container.Lists[1].CountHeight);

            // At 550 a title moves on and an entry stays.
            container.Lists[1].CountHeight = 550;
            container.AddItem(new KeyItemTitle("视图"));
            Assert.Equal(2, container.ListPoint);
            container.Lists[2].CountHeight = 550;
            container.AddItem(new KeyItemContent("F11", "全屏"));
            Assert.Equal(2, container.ListPoint);
            Assert.Equal(3, container.Lists.Count);

            container.Clear();
            Assert.Equal(0, container.ListPoint);
            Assert.Empty(Assert.Single(container.Lists).Items);
        }
    }
}
