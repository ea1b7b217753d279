/*
 * Checks that the log line for the outgoing PointBalance request names the participant's login but
 * sends an empty password. The test captures standard error, where the log is written, for one
 * call.
 */
using System;
using System.IO;
using System.Linq;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities.Participant;
using Xunit;
using static BraviRen.Tests.ProviderFixture;

namespace BraviRen.Tests
{
    [Collection("Provider")]
    public class LoggingTests
    {
        [Fact]
        public void LoggedProviderRequestKeepsTheLoginButNotThePassword()
        {
            IPointsBankImpl bank = new BraviRenPointBankService();
            TextWriter standardError = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                bank.PointBalance(Call(new ParticipantIdentity { accountIdentifier = "kim.ortiz" }));
            }
            finally
            {
                Console.SetError(standardError);
            }

            // Single throws unless exactly one log line mentions the request. The password element
            // must be present but empty, and that password text must not appear anywhere on the
            // line.
            string sent = log.ToString().Split('\n').Single(line => line.Contains("Sending PointBalanceRequest to BraviRen"));
            Assert.Contains(">kim.ortiz</userLogin>", sent);
            Assert.Contains("<Password></Password>", sent);
            Assert.DoesNotContain("award-pass-1", sent);
        }
    }
}
