using System;
using Xunit;
using GALRENO.UniformAppServices;

namespace GALRENO.Tests
{
	public class HelperLibraryTests
	{
		[Fact]
		public void Smoke() { Assert.Equal("x", StringUtils.NormalizeString("x")); }
	}
}
