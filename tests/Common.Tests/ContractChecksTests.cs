/*
 * Checks that ContractChecks.Requires does nothing on a true condition. On false it throws the
 * exception type given as its type argument, carrying the message when one is passed.
 */
namespace EasyDirect.Tests.Common
{
  using System;
  using EasyDirect.Common.Exceptions;
  using EasyDirect.Common.SanityChecks;
  using Xunit;

  public class ContractChecksTests
  {
    [Fact]
    public void FailedConditionRaisesTheGivenExceptionTypeWithTheMessage()
    {
      ContractChecks.Requires<EasyDirectException>(true, "never");
      var ex = Assert.Throws<EasyDirectException>(() => ContractChecks.Requires<EasyDirectException>(false, "details is null"));
      Assert.Equal("details is null", ex.Message);
      Assert.Throws<ArgumentException>(() => ContractChecks.Requires<ArgumentException>(false));
    }
  }
}
