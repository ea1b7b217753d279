/*
 * Drives the points bank adapter against the hosted award service and checks the balance, profile
 * and contact mapping and the redeem, cancel and return flows. The helpers Balance and Redeem wrap
 * a call and assert success, so a test can read a balance before and after an operation. The
 * fixture's service keeps state across the collection, and several tests change ann.lee. Those
 * tests therefore compare against a balance read at their start, not a fixed number.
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
    public class ProviderJobsTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// adapter object.
        /// </summary>
        private readonly IPointsBankImpl bank = new BraviRenPointBankService();

        private static void AssertStatus(string expected, ServiceStatus status)
        {
            // Only the numeric code before the first '|' in the expected constant is compared; the
            // message parts are ignored.
            Assert.Equal(int.Parse(expected.Split('|')[0]), status.StatusCode);
        }

        private int Balance(string login)
        {
            PointBalanceSearchResult result = bank.PointBalance(Call(new ParticipantIdentity { accountIdentifier = login }));
            AssertStatus(ErrorFields.SUCCESS, result.status);
            // The balance comes back as text and is parsed, so a non-numeric value fails the test
            // with an exception.
            return int.Parse(result.participant.pointBalance.pointBalance);
        }

        private string Redeem(string login, int points)
        {
            RedeemPointsSearchResult result = bank.RedeemPoints(Call(Redemption(login, points)));
            AssertStatus(ErrorFields.SUCCESS, result.status);
            // This reference is what cancel and return later pass as the original transaction.
            return result.transactionInformation.transactionReferenceCode;
        }

        [Fact]
        public void PointBalanceGivesPointsAndTheirDollarValue()
        {
            PointBalanceSearchResult result = bank.PointBalance(Call(new ParticipantIdentity { accountIdentifier = "kim.ortiz" }));

            AssertStatus(ErrorFields.SUCCESS, result.status);
            // The expected pair puts 900 points at a value of 9.00.
            Assert.Equal("900", result.participant.pointBalance.pointBalance);
            // Formatting 9.00m with ToString keeps the expected text in the current culture's
            // number format.
            Assert.Equal(9.00m.ToString(), result.participant.pointBalance.pointCurrency);
            // No channel to the service is expected to stay open after the call.
            Assert.Equal(0, OpenChannels.Count);
        }

        [Fact]
        public void AccountInfoMapsTheProfile()
        {
            AccountInfoSearchResult result = bank.AccountInfo(Call(new ParticipantIdentity { accountIdentifier = "raj.patel" }));

            AssertStatus(ErrorFields.SUCCESS, result.status);
            Participant participant = result.participant;
            Assert.Equal("raj.patel", participant.participantIdentity.accountIdentifier);
            Assert.Equal("120", participant.pointBalance.pointBalance);
            Assert.Equal("Raj Patel", participant.participantConfigurations.accountName);
            Assert.True(participant.participantConfigurations.allowRedemption);
            Assert.Equal("raj.patel@example.com", participant.contactInformation.contactInformation.emailAddress);
            // The profile mapping is expected to leave phone numbers null while email and a single
            // address come through.
            Assert.Null(participant.contactInformation.contactInformation.contactNumbers);
            Address address = Assert.Single(participant.contactInformation.contactInformation.addresses);
            Assert.Equal("CAN", address.stateProvince);
            Assert.Equal("B3H 1A1", address.postalCode);
        }

        [Fact]
        public void DemographicsMapsContactDetails()
        {
            DemographicsSearchResult result = bank.Demographics(Call(new ParticipantIdentity { accountIdentifier = "ann.lee" }));

            AssertStatus(ErrorFields.SUCCESS, result.status);
            ParticipantDemographics contact = result.participant.contactInformation.contactInformation;
            Assert.Equal("Ann", contact.contactName.firstName);
            Assert.Equal("Lee", contact.contactName.lastName);
            Assert.Equal("555-0101", Assert.Single(contact.contactNumbers).phoneNumber);
            Address address = Assert.Single(contact.addresses);
            // Here a full state name is expected, not an abbreviation.
            Assert.Equal("Illinois", address.stateProvince);
            Assert.Equal("Lee Hardware", address.companyName);
        }

        [Fact]
        public void RedeemPointsTakesThePointsOff()
        {
            int before = Balance("ann.lee");

            string reference = Redeem("ann.lee", 300);

            Assert.False(string.IsNullOrEmpty(reference));
            // Redeeming 300 from a starting balance B must leave B - 300.
            Assert.Equal(before - 300, Balance("ann.lee"));
            Assert.Equal(0, OpenChannels.Count);
        }

        [Fact]
        public void CancelPointsGivesTheOrderBack()
        {
            int before = Balance("ann.lee");
            string order = Redeem("ann.lee", 200);

            CancelPointsSearchResult result = bank.CancelPoints(Call(new CancelPointsSearchOptions
            {
                participantIdentity = new ParticipantIdentity { accountIdentifier = "ann.lee" },
                cancelDetails = new CancelDetails { cancelInformation = Adjustment(order, 200), items = AdjustedItems() }
            }));

            AssertStatus(ErrorFields.SUCCESS, result.status);
            Assert.False(string.IsNullOrEmpty(result.transactionInformation.transactionReferenceCode));
            // Cancelling the full 200 of the order restores the starting balance exactly.
            Assert.Equal(before, Balance("ann.lee"));
            Assert.Equal(0, OpenChannels.Count);
        }

        [Fact]
        public void ReturnPointsGivesPartOfTheOrderBack()
        {
            int before = Balance("ann.lee");
            string order = Redeem("ann.lee", 400);

            ReturnPointsSearchResult result = bank.ReturnPoints(Call(new ReturnPointsSearchOptions
            {
                participantIdentity = new ParticipantIdentity { accountIdentifier = "ann.lee" },
                returnDetails = new ReturnDetails { returnInformation = Adjustment(order, 150), items = AdjustedItems() }
            }));

            AssertStatus(ErrorFields.SUCCESS, result.status);
            Assert.False(string.IsNullOrEmpty(result.transactionInformation.transactionReferenceCode));
            // Redeeming 400 and then returning 150 of it leaves a net 250 off the starting
            // balance.
            Assert.Equal(before - 250, Balance("ann.lee"));
        }
    }
}
