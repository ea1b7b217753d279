/*
 * Checks how the adapter turns award-service refusals, an unreachable service and a failed call
 * into ServiceStatus values built from ErrorFields. The "Provider" collection gives these tests
 * the fixture xUnit shares for that collection and keeps them from running in parallel with each
 * other. One test closes the fixture's host and restarts it afterwards.
 */
using MarsFramework;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities.Core;
using Obvifen.MMS.Entities.Participant;
using Obvifen.MMS.Entities.Payment;
using Obvifen.MMS.Entities.PointsBank;
using Xunit;
using static BraviRen.Tests.ProviderFixture;

namespace BraviRen.Tests
{
    [Collection("Provider")]
    public class ProviderErrorTests
    {
        private readonly ProviderFixture provider;
        private readonly IPointsBankImpl bank = new BraviRenPointBankService();

        public ProviderErrorTests(ProviderFixture provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// An ErrorFields entry is "code|detail|status". Only the code and the status are compared;
        /// for example, PARTICIPANT_ERROR gives 410 and "Participant Error". The detail text in the
        /// middle is never checked.
        /// </summary>
        private static void AssertStatus(string expected, string displayMessage, ServiceStatus status)
        {
            Assert.Equal(int.Parse(expected.Split('|')[0]), status.StatusCode);
            Assert.Equal(expected.Split('|')[2], status.StatusMessage);
            Assert.Equal(displayMessage, status.DisplayMessage);
        }

        [Fact]
        public void ProviderRefusalsMapToTheirCategoryWithTheProviderText()
        {
            // "Unknown user login." is the award service's description for response code 01. Code
            // 07 below lands in the same participant category.
            PointBalanceSearchResult unknownLogin = bank.PointBalance(Call(new ParticipantIdentity { accountIdentifier = "nobody" }));
            AssertStatus(ErrorFields.PARTICIPANT_ERROR, "Unknown user login.", unknownLogin.status);

            RedeemPointsSearchResult notAllowed = bank.RedeemPoints(Call(Redemption("kim.ortiz", 100)));
            AssertStatus(ErrorFields.PARTICIPANT_ERROR, "The participant is not allowed to redeem.", notAllowed.status);

            // Response code 02 (too few points) is the only refusal expected as 420
            // PAYMENT_POINTS_ERROR.
            RedeemPointsSearchResult tooFew = bank.RedeemPoints(Call(Redemption("raj.patel", 500)));
            AssertStatus(ErrorFields.PAYMENT_POINTS_ERROR, "The participant has too few points for this order.", tooFew.status);

            // The award service numbers its orders as MIO followed by six digits, so "MIO-NONE"
            // matches none. The refusal is code 03, and it is expected as 430.
            CancelPointsSearchResult unknownOrder = bank.CancelPoints(Call(new CancelPointsSearchOptions
            {
                cancelDetails = new CancelDetails { cancelInformation = Adjustment("MIO-NONE", 10), items = AdjustedItems() }
            }));
            AssertStatus(ErrorFields.PAYMENT_ERROR, "No order has that MIOrderID.", unknownOrder.status);

            // The redemption is worth 50 points, so returning 51 exceeds what the order has left
            // (51 > 50). That refusal is code 05, also expected as 430.
            RedeemPointsSearchResult order = bank.RedeemPoints(Call(Redemption("ann.lee", 50)));
            ReturnPointsSearchResult overReturn = bank.ReturnPoints(Call(new ReturnPointsSearchOptions
            {
                returnDetails = new ReturnDetails { returnInformation = Adjustment(order.transactionInformation.transactionReferenceCode, 51), items = AdjustedItems() }
            }));
            AssertStatus(ErrorFields.PAYMENT_ERROR, "The adjustment is more than the order has left.", overReturn.status);

            // "Unknown program." is code 11, which maps to no specific category and so falls to
            // 599 UNKNOWN_ERROR. The provider's text is also expected as the only detailed
            // message.
            AccountInfoSearchResult wrongProgram = bank.AccountInfo(Call(new ParticipantIdentity { accountIdentifier = "ann.lee" }, "PRG999"));
            AssertStatus(ErrorFields.UNKNOWN_ERROR, "Unknown program.", wrongProgram.status);
            Assert.Equal(new[] { "Unknown program." }, wrongProgram.status.DetailedMessage);
        }

        [Fact]
        public void UnreachableProviderGivesSubsystemException()
        {
            // With the host closed the service cannot be reached. The expected result is 503 with
            // no display message and no participant. The finally block restarts the host so that
            // later tests in the collection find it running.
            provider.Host.Close();
            try
            {
                DemographicsSearchResult result = bank.Demographics(Call(new ParticipantIdentity { accountIdentifier = "ann.lee" }));

                AssertStatus(ErrorFields.SUBSYTEM_EXCEPTION, null, result.status);
                Assert.Null(result.participant);
            }
            finally
            {
                provider.Start();
            }
        }

        [Fact]
        public void NonNumericQuantityGivesProcessFailure()
        {
            // A non-numeric quantity is expected to fill the PROCESS_FAILURE template:
            // {ExternalServiceCallName} becomes BraviRen, {ErrorCode} becomes 500 and
            // {ErrorDescription} becomes ProcessingError.
            RedeemPointsSearchResult result = bank.RedeemPoints(Call(Redemption("ann.lee", 10, "two")));

            AssertStatus(ErrorFields.PROCESS_FAILURE, null, result.status);
            Assert.Equal(new[] { "BraviRen call failed with error 500: ProcessingError" }, result.status.DetailedMessage);
            Assert.Null(result.transactionInformation);
        }
    }
}
