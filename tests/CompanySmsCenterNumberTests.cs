using eSecurity.res;
using Xunit;

namespace eSecurity.Tests
{
    public class CompanySmsCenterNumberTests
    {
        // 保定 is the second city of 河北, the third CMCC province; 上海 is the second Unicom key.
        [Theory]
        [InlineData("+8613800312500", "中国移动", "河北", "保定", 0, 2, 1)]
        [InlineData("+8613010314500", "中国联通", "上海", "", 1, 1, 0)]
        public void KnownNumber_NamesAndIndexes(string number, string carrier, string region, string city, int c, int r, int ci)
        {
            var centre = new CompanySmsCenterNumber();
            Assert.Equal(new[] { carrier, region, city }, centre.GetLocationNameBySmsCenterNum(number));
            Assert.Equal(new[] { c, r, ci }, centre.GetLocationValueIndexBySmsCenterNum(number));
        }

        // The match is exact: without "+86" the number is unknown.
        [Fact]
        public void UnknownNumber_Null()
        {
            var centre = new CompanySmsCenterNumber();
            Assert.Null(centre.GetLocationNameBySmsCenterNum("13800312500"));
            Assert.Null(centre.GetLocationValueIndexBySmsCenterNum("13800312500"));
        }
    }
}
