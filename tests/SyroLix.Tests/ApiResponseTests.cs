/*
 * Checks that IsSuccess depends only on whether an error code is set: a result or a bare message
 * both count as success, and a 401 code does not.
 */
using SyroLix.Rest;
using Xunit;

namespace SyroLix.Tests
{
    public class ApiResponseTests
    {
        [Fact]
        public void SuccessFollowsTheErrorCodeAlone()
        {
            Assert.True(new ApiResponse<string>("data").IsSuccess);
            Assert.False(new ApiResponse<string>(Constants.SERVER_ERROR_CODE_401, "expired").IsSuccess);
            Assert.True(new ApiResponse<string>(null, "message only").IsSuccess);
        }
    }
}
