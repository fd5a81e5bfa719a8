using Torlafen.Common.Utilities;
using Xunit;

namespace Torlafen.Tests.Common
{
    public class EnumUtilTests
    {
        private enum Small { A, B }
        private enum Flags { B = 0x04, A = 0x10 }

        [Fact]
        public void CopyEnumMapsByName()
        {
            Assert.Equal(Flags.B, Small.B.CopyEnum<Small, Flags>());
            Assert.Equal(Small.A, Flags.A.CopyEnum<Flags, Small>());
            Assert.Equal(new System.Collections.Generic.List<Small> { Small.A, Small.B }, EnumUtil.ToList<Small>());
        }
    }
}
