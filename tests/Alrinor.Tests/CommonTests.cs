using System;
using Alrinor.Common.Security;
using Xunit;

namespace Alrinor.Tests
{
    public class HashTests
    {
        [Fact]
        public void Sha1OfKnownText()
        {
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Hash.GetSHA1HashAsHexString("abc"));
        }
    }
}
