using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MarsFramework.Interfaces;
using MarsFramework.Entities;
using Obvifen.MMS.Entities;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using MarsFramework.Cryptography;
using Obvifen.MMS.Entities.Payment;
using MarsFramework.Helpers;
using Obvifen.MMS.Entities.PointsBank;
using MarsFramework;
using Obvifen.MMS.Entities.Participant;
using Obvifen.MMS.Entities.Core;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.Performance.Interfaces;
using System.Xml.Linq;


namespace BraviRen
{
    /// <summary>
    /// Because the class derives from MarshalByRefObject, a caller in another application domain
    /// reaches this instance through a proxy. All operations run against the two event fields
    /// below, which hold per-call state rather than anything configured once.
    /// </summary>
    [Serializable]
    public class BraviRenPointBankService : MarshalByRefObject, IPointsBankImpl, IDisposable
    {
        /// <summary>
        /// Holds the caller's event for the operation in progress. Each private operation overload
        /// assigns it first. It is the parent of every provider event and the event the entry
        /// points log their processing errors against.
        /// </summary>
        private Obvifen.MMS.Entities.Performance.Interfaces.IEvent marsEvent;
        /// <summary>
        /// Holds the child event for the provider call in progress. InitializeProviderEvent
        /// replaces it on each call and UpdateProviderEvent finishes it; the request and response
        /// log entries are attached to it rather than to marsEvent.
        /// </summary>
        private Obvifen.MMS.Entities.Performance.Interfaces.IEvent providerEvent;

        /// <summary>
        /// The account info is a combination of user login, first name, last name, e-mail, member address, phone, point balance and redemption permission.
        /// This method requires the presence of valid participant identifier information, success of which depends upon the type of identifier provided.
        /// </summary>
        /// <param name="data">Contains the participant identity, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>AccountInfoSearchResult</returns>
        public AccountInfoSearchResult AccountInfo(ImplementationDataObject data)
        {
            AccountInfoSearchResult accountInfoResponse = null;
            try
            {
                // MethodData is cast with as, so a payload of any other type arrives as a null
                // identity. BuildGetUserProfileRequest then leaves userLogin unset instead of
                // throwing, and the request is still sent to the provider.
                accountInfoResponse = this.AccountInfo(data.MethodData as ParticipantIdentity, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                // Any exception from the private path ends here, including one thrown while
                // building the request or reading settings. A new result replaces whatever had
                // been built, so the caller gets an object with a process-failure status instead
                // of an exception.
                accountInfoResponse = new AccountInfoSearchResult();
                // The three keys fill placeholders in the PROCESS_FAILURE detail template inside
                // PopulateStatus. ErrorCode is the numeric part of that same template, taken from
                // the text before its first '|', so the code appears both as StatusCode and inside
                // the detail text.
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                accountInfoResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                // The error is logged against marsEvent, the event the private overload assigned.
                // An exception thrown before that assignment is logged against whatever event an
                // earlier call left in the field.
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return accountInfoResponse;
            }

            return accountInfoResponse;
        }

        private AccountInfoSearchResult AccountInfo(ParticipantIdentity participantIdentity, ApplicationData appData, IEvent iEvent)
        {
            AccountInfoSearchResult accountInfoResponse = null;
            ServiceStatus participantAccountInfoRequestStatus;
            GetUserProfileRequest participantInfoRequest = null;

            try
            {
                // This must be assigned before InvokeBraviRenForUserProfile, which uses it as the
                // parent of the provider event.
                marsEvent = iEvent;

                accountInfoResponse = this.InitializeAccountInfoResponse();

                // ValidateDemographicsRequest is shared with the demographics path. It returns the
                // success status without inspecting the identity or the application data, so the
                // build-and-call branch below is taken.
                participantAccountInfoRequestStatus = this.ValidateDemographicsRequest();

                // Codes are compared as numbers. PopulateStatus parses the part of SUCCESS before
                // the first '|' as int, and GetStatusCodeFromErrorMessage parses the same part as
                // long, so both sides agree when they come from the same template.
                if (participantAccountInfoRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    participantInfoRequest = this.BuildGetUserProfileRequest(participantIdentity, appData);
                    accountInfoResponse = this.ProcessAccountInfoResponse(participantInfoRequest, participantIdentity, appData);
                }
                else
                {
                    accountInfoResponse.status = participantAccountInfoRequestStatus;
                }
            }
            catch
            {
                // A bare throw rethrows with the original stack trace. Failures therefore pass
                // through every private layer unchanged, and only the public wrapper turns them
                // into a status.
                throw;
            }

            return accountInfoResponse;
        }

        private AccountInfoSearchResult ProcessAccountInfoResponse(GetUserProfileRequest pParticipantInfoRequest, ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            ServiceStatus braviRenParticipantAccountInfoCallStatus;
            GetUserProfileResponse braviRenParticipantAccountInfoResponse;

            // This method builds its own result, which replaces the one AccountInfo created
            // through InitializeAccountInfoResponse. That first object is returned only on the
            // validation-failure branch.
            AccountInfoSearchResult accountInfoResponse = new AccountInfoSearchResult();

            try
            {                  
                // The invoke method reports transport failures through the out status instead of
                // throwing. The status is checked before the response is read, because after a
                // failure the response can be null or can lack a GetUserProfileResult.
                braviRenParticipantAccountInfoResponse = this.InvokeBraviRenForUserProfile(pParticipantInfoRequest,appData, out braviRenParticipantAccountInfoCallStatus);
                if (braviRenParticipantAccountInfoCallStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (null != braviRenParticipantAccountInfoResponse)
                    {
                        // Only the exact string "0" counts as provider success. Any other code,
                        // including "00", an empty string or null, goes to
                        // GetMarsStatusFromBraviRenResponse, and most of those fall into its
                        // unknown-error branch.
                        if (braviRenParticipantAccountInfoResponse.GetUserProfileResult.ResponseObject.ResponseCode == "0")
                        {
                            accountInfoResponse.participant = new Participant();
                            accountInfoResponse.participant.participantIdentity = new ParticipantIdentity();
                            accountInfoResponse.participant.pointBalance = new ParticipantPointBalance();
                            accountInfoResponse.participant.participantConfigurations = new ParticipantConfigurations();
                            // userLogin returned by the provider becomes the account identifier.
                            // The balance and its dollar value are stored as text via ToString,
                            // and the dollar value is written into pointCurrency.
                            accountInfoResponse.participant.participantIdentity.accountIdentifier = braviRenParticipantAccountInfoResponse.GetUserProfileResult.UserLogin;
                            accountInfoResponse.participant.pointBalance.pointBalance = braviRenParticipantAccountInfoResponse.GetUserProfileResult.PointBalance.ToString();
                            accountInfoResponse.participant.pointBalance.pointCurrency = braviRenParticipantAccountInfoResponse.GetUserProfileResult.PointDollarValue.ToString();

                            accountInfoResponse.participant.contactInformation = new IndividualInformation();
                            accountInfoResponse.participant.contactInformation.contactInformation = new ParticipantDemographics();
                            accountInfoResponse.participant.contactInformation.contactInformation.emailAddress = braviRenParticipantAccountInfoResponse.GetUserProfileResult.Email;

                            // A phone entry is added only when the provider phone has
                            // non-whitespace text, otherwise contactNumbers stays unset.
                            // ProcessDemographicsResponse differs here: it adds a phone entry
                            // every time, even an empty one.
                            if (!string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.Phone))
                            {
                                accountInfoResponse.participant.contactInformation.contactInformation.contactNumbers = new Collection<ContactNumber>();
                                ContactNumber contactNumber = new ContactNumber();
                                contactNumber.phoneType = PhoneType.Primary;
                                contactNumber.phoneNumber = braviRenParticipantAccountInfoResponse.GetUserProfileResult.Phone;
                                accountInfoResponse.participant.contactInformation.contactInformation.contactNumbers.Add(contactNumber);
                            }                        

                            //if user profile was successfull
                            if (braviRenParticipantAccountInfoResponse.GetUserProfileResult != null)
                            {
                                accountInfoResponse.participant.contactInformation.contactInformation.contactName = new ContactName();
                                accountInfoResponse.participant.contactInformation.contactInformation.contactName.firstName = braviRenParticipantAccountInfoResponse.GetUserProfileResult.FirstName;
                                accountInfoResponse.participant.contactInformation.contactInformation.contactName.lastName = braviRenParticipantAccountInfoResponse.GetUserProfileResult.LastName;
                                // accountName joins first and last name with a single space. When
                                // FirstName is null and LastName is "X", concatenation treats the
                                // null as empty and the result is " X", with a leading space.
                                accountInfoResponse.participant.participantConfigurations.accountName = braviRenParticipantAccountInfoResponse.GetUserProfileResult.FirstName + " " + braviRenParticipantAccountInfoResponse.GetUserProfileResult.LastName;
                                // AllowRedeem from the provider is copied as is into
                                // allowRedemption; no default is applied here.
                                accountInfoResponse.participant.participantConfigurations.allowRedemption = braviRenParticipantAccountInfoResponse.GetUserProfileResult.AllowRedeem;
                                // The address is built only if at least one of these seven fields,
                                // business name and country code included, has non-whitespace
                                // text. A profile with no address data therefore yields no
                                // addresses collection at all.
                                if (!string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.AddressLine1) || !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.AddressLine2) || !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.City) || !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.StateProvinceCode) || !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.PostalCode)|| !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.BusinessName) || !string.IsNullOrWhiteSpace(braviRenParticipantAccountInfoResponse.GetUserProfileResult.CountryCode))
                                {
                                    accountInfoResponse.participant.contactInformation.contactInformation.addresses = new Collection<Address>();
                                    Address address = new Address();
                                    address.addressLine1 = braviRenParticipantAccountInfoResponse.GetUserProfileResult.AddressLine1;
                                    address.addressLine2 = braviRenParticipantAccountInfoResponse.GetUserProfileResult.AddressLine2;
                                    address.city = braviRenParticipantAccountInfoResponse.GetUserProfileResult.City;

                                    // StateProvinceCode is kept only when it equals "USA" or "CAN"
                                    // exactly, with case counting. Any other value, null included,
                                    // is replaced by StateProvinceName. For example, a code of
                                    // "CAN" is copied as is, while a code of "TX" gives whatever
                                    // StateProvinceName holds.
                                    if (braviRenParticipantAccountInfoResponse.GetUserProfileResult.StateProvinceCode == "USA" || braviRenParticipantAccountInfoResponse.GetUserProfileResult.StateProvinceCode == "CAN")
                                    {
                                        address.stateProvince = braviRenParticipantAccountInfoResponse.GetUserProfileResult.StateProvinceCode;
                                    }
                                    else
                                    {
                                        address.stateProvince = braviRenParticipantAccountInfoResponse.GetUserProfileResult.StateProvinceName;
                                    }

                                    address.postalCode = braviRenParticipantAccountInfoResponse.GetUserProfileResult.PostalCode;
                                    address.countryCode = braviRenParticipantAccountInfoResponse.GetUserProfileResult.CountryCode;
                                    address.companyName = braviRenParticipantAccountInfoResponse.GetUserProfileResult.BusinessName;
                                    accountInfoResponse.participant.contactInformation.contactInformation.addresses.Add(address);
                                }
                            }


                            // The success status is set only after every field has been copied. An
                            // exception partway through leaves no success status, and the public
                            // wrapper then replaces the whole result.
                            accountInfoResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            // A non-"0" provider code is translated by
                            // GetMarsStatusFromBraviRenResponse, and the provider description
                            // becomes the display message.
                            accountInfoResponse.status = GetMarsStatusFromBraviRenResponse(braviRenParticipantAccountInfoResponse.GetUserProfileResult.ResponseObject.ResponseCode,
                            braviRenParticipantAccountInfoResponse.GetUserProfileResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    // After a transport failure the TIMEOUT or SUBSYTEM_EXCEPTION status built by
                    // InvokeBraviRenForUserProfile is passed on unchanged, and the result carries
                    // no participant.
                    accountInfoResponse.status = braviRenParticipantAccountInfoCallStatus;
                }
            }
            catch
            {
                throw;
            }

            return accountInfoResponse;
        }

        private AccountInfoSearchResult InitializeAccountInfoResponse()
        {
            AccountInfoSearchResult accountInfoResponse = null;

            try
            {
                // This only creates an empty result, with no status and no participant. Callers
                // fill it or replace it later.
                accountInfoResponse = new AccountInfoSearchResult();
            }
            catch
            {
                throw;
            }

            return accountInfoResponse;
        }

        /// <summary>
        /// This interface request for the cancelation of award points issued for giving an award in a device.
        /// This method requires transaction details such as original reference code, amount and invoice number.
        /// </summary>
        /// <param name="data">Contains the cancel points details such as participant identifier, cancellation information, cancellation order-information, original reference code, amount and invoice number, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>CancelPointsSearchResult</returns>
        public CancelPointsSearchResult CancelPoints(ImplementationDataObject data)
        {
            CancelPointsSearchResult cancelPointResponse = null;
            try
            {
                // The cast yields null for a payload that is not CancelPointsSearchOptions.
                // BuildCancelPointsRequest then throws when it reads searchOptions, and that
                // exception lands in the catch below.
                cancelPointResponse = this.CancelPoints(data.MethodData as CancelPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                cancelPointResponse = new CancelPointsSearchResult();
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                cancelPointResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return cancelPointResponse;
            }

            return cancelPointResponse;
        }

        private CancelPointsSearchResult CancelPoints(CancelPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            CancelPointsSearchResult cancelPointResponse = null;

            try
            {
                // This is assigned before the provider call because InvokeBraviRenForReturnPoint
                // makes the AdjustOrder provider event a child of marsEvent.
                marsEvent = iEvent;

                cancelPointResponse = this.InitializeCancelPointsResponse();

                AdjustOrderRequest braviRenCancelPointRequest;
                ServiceStatus cancelPointRequestStatus = this.ValidateCancelPointsRequest();

                if (cancelPointRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    braviRenCancelPointRequest = this.BuildCancelPointsRequest(searchOptions, appData);
                    // The result is passed by ref, so ProcessCancelPointsResponse fills the object
                    // created above instead of returning a new one. Unlike the account-info path,
                    // the initialized result is the one handed back on every branch.
                    this.ProcessCancelPointsResponse(braviRenCancelPointRequest, appData, ref cancelPointResponse);
                }
                else
                {
                    cancelPointResponse.status = cancelPointRequestStatus;
                }
            }
            catch
            {
                throw;
            }

            return cancelPointResponse;
        }

        private void ProcessCancelPointsResponse(AdjustOrderRequest pCancelPointsRequest, ApplicationData appData, ref CancelPointsSearchResult cancelPointResponse)
        {
            try
            {           
                ServiceStatus braviRenCancelPointCallStatus;          
                // Cancel and return both go through InvokeBraviRenForReturnPoint, so their logs
                // carry the "ReturnPointsRequest" wording.
                AdjustOrderResponse braviRenCancelPointResponse = this.InvokeBraviRenForReturnPoint(pCancelPointsRequest,appData, out braviRenCancelPointCallStatus);
                if (braviRenCancelPointCallStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (braviRenCancelPointResponse != null)
                    {
                        if (braviRenCancelPointResponse.AdjustOrderResult.ResponseObject.ResponseCode == "0")
                        {
                            // No cancel details object is created on any branch. A cancel result
                            // carries only transactionInformation on success, plus the status.
                            cancelPointResponse.transactionInformation = new TransactionInformation();
                            // This empty status is overwritten two statements later by
                            // PopulateStatus, so only the populated success status reaches the
                            // caller.
                            cancelPointResponse.status = new ServiceStatus();                          
                            // A cancel reports the provider's MITransactionID as its reference, as
                            // returns do. The redeem path reports MIOrderID instead.
                            cancelPointResponse.transactionInformation.transactionReferenceCode = braviRenCancelPointResponse.AdjustOrderResult.MITransactionID;                          
                            cancelPointResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            // Code and description come from the adjust-order reply. The
                            // description becomes DisplayMessage in the translated status.
                            cancelPointResponse.status = GetMarsStatusFromBraviRenResponse(braviRenCancelPointResponse.AdjustOrderResult.ResponseObject.ResponseCode,
                                braviRenCancelPointResponse.AdjustOrderResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    cancelPointResponse.status = braviRenCancelPointCallStatus;
                }
            }
            catch
            {
                throw;
            }
        }

        private ServiceStatus ValidateCancelPointsRequest()
        {
            ServiceStatus cancelPointsRequestStatus = null;

            try
            {
                // The success status is built with no parameters and no checks on the request.
                // With null parameters, PopulateStatus keeps the detail template text exactly as
                // written, braces included.
                cancelPointsRequestStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
            }
            catch
            {
                throw;
            }

            return cancelPointsRequestStatus;
        }

        private CancelPointsSearchResult InitializeCancelPointsResponse()
        {
            CancelPointsSearchResult cancelPointsResponse = null;

            try
            {
                cancelPointsResponse = new CancelPointsSearchResult();
            }
            catch
            {
                throw;
            }

            return cancelPointsResponse;
        }

        /// <summary>
        /// This interface request retrieves participant demographics also called as contact information such as address, e-mail and phone numbers.
        /// This method requires the presence of valid participant identifier information, success of which depends upon the type of identifier provided.
        /// </summary>
        /// <param name="data">Contains the participant identity, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>DemographicsSearchResult</returns>
        public DemographicsSearchResult Demographics(ImplementationDataObject data)
        {
            DemographicsSearchResult demographicsResponse = null;
            try {
                // The unwrapping works as in AccountInfo: a payload that is not a
                // ParticipantIdentity becomes null, and the request goes out without a userLogin.
                demographicsResponse = this.Demographics(data.MethodData as ParticipantIdentity, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                demographicsResponse = new DemographicsSearchResult();
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                demographicsResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return demographicsResponse;
            }

            return demographicsResponse;
        }

        private DemographicsSearchResult Demographics(ParticipantIdentity participantIdentity, ApplicationData appData, Obvifen.MMS.Entities.Performance.Interfaces.IEvent iEvent)
        {
            DemographicsSearchResult demographicsResponse = null;
            ServiceStatus participantDemographicsRequestStatus;
            GetUserProfileRequest participantInfoRequest = null;

            try
            {
                marsEvent = iEvent;

                demographicsResponse = this.InitializeDemographicsResponse();

                // Demographics shares its validation and request builder with AccountInfo and
                // PointBalance. All three send the same user-profile request and differ only in
                // which reply fields they copy.
                participantDemographicsRequestStatus = this.ValidateDemographicsRequest();
                
                if (participantDemographicsRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    participantInfoRequest = this.BuildGetUserProfileRequest(participantIdentity, appData);
                    // The returned object replaces the one from InitializeDemographicsResponse,
                    // which is kept only when validation fails.
                    demographicsResponse = this.ProcessDemographicsResponse(participantInfoRequest, appData);
                }
                else
                {
                    demographicsResponse.status = participantDemographicsRequestStatus;
                }
            }
            catch
            {
                throw;
            }

            return demographicsResponse;
        }

        private DemographicsSearchResult ProcessDemographicsResponse(GetUserProfileRequest pParticipantInfoRequest, ApplicationData appData)
        {
            ServiceStatus braviRenParticipantDemographicsCallStatus;
            GetUserProfileResponse braviRenParticipantDemographicsResponse;

            DemographicsSearchResult demographicsResponse = new DemographicsSearchResult();

            try
            {
                 // The log entries written by this call say PointBalanceRequest and
                 // PointBalanceResponse even on this path, because every user-profile lookup goes
                 // through InvokeBraviRenForUserProfile.
                 braviRenParticipantDemographicsResponse = this.InvokeBraviRenForUserProfile(pParticipantInfoRequest,appData, out braviRenParticipantDemographicsCallStatus);
                if (braviRenParticipantDemographicsCallStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (null != braviRenParticipantDemographicsResponse)
                    {
                        if (braviRenParticipantDemographicsResponse.GetUserProfileResult.ResponseObject.ResponseCode == "0")
                        {  
                            // On provider success this path adds one phone entry and one address
                            // with no blank checks. An empty profile therefore still yields both,
                            // with their fields null or empty.
                            demographicsResponse.participant = new Participant();
                            demographicsResponse.participant.contactInformation = new IndividualInformation();
                            demographicsResponse.participant.contactInformation.contactInformation = new ParticipantDemographics();
                            demographicsResponse.participant.contactInformation.contactInformation.emailAddress = braviRenParticipantDemographicsResponse.GetUserProfileResult.Email;
                            demographicsResponse.participant.contactInformation.contactInformation.contactName = new ContactName();
                            demographicsResponse.participant.contactInformation.contactInformation.contactName.firstName = braviRenParticipantDemographicsResponse.GetUserProfileResult.FirstName;
                            demographicsResponse.participant.contactInformation.contactInformation.contactName.lastName = braviRenParticipantDemographicsResponse.GetUserProfileResult.LastName;

                            demographicsResponse.participant.contactInformation.contactInformation.contactNumbers = new Collection<ContactNumber>();
                            ContactNumber phone = new ContactNumber();
                            phone.phoneType = PhoneType.Primary;
                            phone.phoneNumber = braviRenParticipantDemographicsResponse.GetUserProfileResult.Phone;
                            demographicsResponse.participant.contactInformation.contactInformation.contactNumbers.Add(phone);
                            
                            demographicsResponse.participant.contactInformation.contactInformation.addresses = new Collection<Address>();
                            Address braviRenAddress = new Address();
                            braviRenAddress.addressLine1 = braviRenParticipantDemographicsResponse.GetUserProfileResult.AddressLine1;
                            braviRenAddress.addressLine2 = braviRenParticipantDemographicsResponse.GetUserProfileResult.AddressLine2;
                            braviRenAddress.city = braviRenParticipantDemographicsResponse.GetUserProfileResult.City;
                            braviRenAddress.companyName = braviRenParticipantDemographicsResponse.GetUserProfileResult.BusinessName;
                            
                            // The state rule matches the account-info path: only an exact "USA" or
                            // "CAN" code is kept, and any other code is replaced by
                            // StateProvinceName.
                            if (braviRenParticipantDemographicsResponse.GetUserProfileResult.StateProvinceCode == "USA" || braviRenParticipantDemographicsResponse.GetUserProfileResult.StateProvinceCode == "CAN")                            
                            {
                                braviRenAddress.stateProvince = braviRenParticipantDemographicsResponse.GetUserProfileResult.StateProvinceCode;
                            }
                            else
                            {
                                braviRenAddress.stateProvince = braviRenParticipantDemographicsResponse.GetUserProfileResult.StateProvinceName;
                            }

                            braviRenAddress.postalCode = braviRenParticipantDemographicsResponse.GetUserProfileResult.PostalCode;
                            braviRenAddress.countryCode = braviRenParticipantDemographicsResponse.GetUserProfileResult.CountryCode;                        

                            demographicsResponse.participant.contactInformation.contactInformation.addresses.Add(braviRenAddress);                        

                            // The success status is set after all fields are copied, so a partial
                            // copy never carries a success status.
                            demographicsResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            // A non-"0" code becomes a framework status, and the provider
                            // description becomes its DisplayMessage.
                            demographicsResponse.status = GetMarsStatusFromBraviRenResponse(braviRenParticipantDemographicsResponse.GetUserProfileResult.ResponseObject.ResponseCode,
                            braviRenParticipantDemographicsResponse.GetUserProfileResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    demographicsResponse.status = braviRenParticipantDemographicsCallStatus;
                }

                return demographicsResponse;
            }
            catch
            {
                throw;
            }
        }

        private DemographicsSearchResult InitializeDemographicsResponse()
        {
            DemographicsSearchResult demographicsResponse = null;

            try
            {
                demographicsResponse = new DemographicsSearchResult();
            }
            catch
            {
                throw;
            }

            return demographicsResponse;
        }

        private ServiceStatus ValidateDemographicsRequest()
        {
            ServiceStatus demographicsRequestStatus = null;

            try
            {
                // AccountInfo and Demographics both use this method. It returns the status built
                // from SUCCESS without looking at any input.
                demographicsRequestStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
            }
            catch
            {
                throw;
            }

            return demographicsRequestStatus;
        }

        /// <summary>
        /// This interface  request for the issuance / earning of award points. 
        /// This method requires details award points amount, gifter identifier and gift form.This method requires valid participant / gifter 
        /// identifier informationfor issuance of award points in the account of the supplied gifter, success of which depends upon the type of identifier provided.
        /// </summary>
        /// <param name="data">Contains details such as points to grant, actual amount and currency of award points, 
        /// authorization code per reference code, gifter's account identifier and configurations, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>IssuePointsSearchResult</returns>
        public IssuePointsSearchResult IssuePoints(ImplementationDataObject data)
        {
            IssuePointsSearchResult issuePointResponse = null;

            try
            {
                // The overload called here only returns a NOT_IMPLEMENTED status. No provider call
                // is made for issuing points.
                issuePointResponse = this.IssuePoints(data.MethodData as IssuePointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {

                // The call above throws before assigning, so issuePointResponse is still null here
                // and a new result is created before the status is set.
                if (null == issuePointResponse)
                {
                    issuePointResponse = new IssuePointsSearchResult();
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                issuePointResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return issuePointResponse;
            }

            return issuePointResponse;
        }

        /// <summary>
        /// This interface request for the balance award points of participant.
        /// This interface requires the presence of valid participant identifier information, success of which depends upon the type of identifier provided.
        /// </summary>
        /// <param name="data">Contains the participant identity, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>PointBalanceSearchResult</returns>
        public PointBalanceSearchResult PointBalance(ImplementationDataObject data)
        {
            PointBalanceSearchResult pointBalanceResponse = null;

            try
            {
                // The private overload fills a result created before the provider call. Because of
                // that, a provider error still returns a participant holding an empty balance
                // object next to the translated status.
                pointBalanceResponse = this.PointBalance(data.MethodData as ParticipantIdentity, data.appData, data.iEvent);              
            }
            catch (Exception e)
            {
                pointBalanceResponse = new PointBalanceSearchResult();
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                pointBalanceResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return pointBalanceResponse;
            }

            return pointBalanceResponse;
        }

        private long GetStatusCodeFromErrorMessage(string errorMessage)
        {
            long statusCode = 0;

            try
            {
                // The method takes the text before the first '|' and parses it as long. For
                // example, "42|detail|message" gives 42, while null, whitespace or a non-numeric
                // first part gives 0, because TryParse leaves 0 in its out value on failure.
                if (!String.IsNullOrWhiteSpace(errorMessage))
                {
                    string[] parameters = errorMessage.Split('|');
                    if (parameters.Length > 0)
                    {
                        long.TryParse(parameters[0], out statusCode);
                    }
                }
            }
            catch
            {
                throw;
            }

            return statusCode;
        }

        private PointBalanceSearchResult PointBalance(ParticipantIdentity participantIdentity, ApplicationData appData, IEvent iEvent)
        {
            PointBalanceSearchResult pointBalanceResponse = null;

            try
            {
                marsEvent = iEvent;

                pointBalanceResponse = this.InitializePointBalanceResponse();

                GetUserProfileRequest BraviRenPointBalanceRequest;
                ServiceStatus pointBalanceRequestStatus = this.ValidatePointBalanceRequest();

                if (pointBalanceRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    BraviRenPointBalanceRequest = this.BuildGetUserProfileRequest(participantIdentity, appData);
                    // ProcessPointBalanceResponse writes into the result from
                    // InitializePointBalanceResponse through ref, so this method always returns
                    // that same object.
                    this.ProcessPointBalanceResponse(BraviRenPointBalanceRequest, appData, ref pointBalanceResponse);
                }
                else
                {
                    pointBalanceResponse.status = pointBalanceRequestStatus;
                }
            }
            catch
            {
                throw;
            }

            return pointBalanceResponse;
        }

        private void ProcessPointBalanceResponse(GetUserProfileRequest BraviRenPointBalanceRequest, ApplicationData appData, ref PointBalanceSearchResult pointBalanceResponse)
        {
            try
            {
                ServiceStatus BraviRenPointBalanceCallStatus;
                GetUserProfileResponse braviRenPointBalanceResponse = this.InvokeBraviRenForUserProfile(BraviRenPointBalanceRequest,appData, out BraviRenPointBalanceCallStatus);
                if (BraviRenPointBalanceCallStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // participant and pointBalance are created as soon as the call succeeds at
                    // transport level, before the provider code is checked. A provider error
                    // therefore still returns both objects, with empty fields.
                    pointBalanceResponse.participant = new Participant();
                    pointBalanceResponse.participant.pointBalance = new ParticipantPointBalance();
                    if (null != braviRenPointBalanceResponse)
                    {
                        if (braviRenPointBalanceResponse.GetUserProfileResult.ResponseObject.ResponseCode == "0")
                        {
                            // Only the balance and its dollar value are copied. Names, contact
                            // data and redemption permission in the same reply are ignored on this
                            // path.
                            pointBalanceResponse.participant.pointBalance.pointBalance = braviRenPointBalanceResponse.GetUserProfileResult.PointBalance.ToString();
                            pointBalanceResponse.participant.pointBalance.pointCurrency = braviRenPointBalanceResponse.GetUserProfileResult.PointDollarValue.ToString();
                            pointBalanceResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            pointBalanceResponse.status = GetMarsStatusFromBraviRenResponse(braviRenPointBalanceResponse.GetUserProfileResult.ResponseObject.ResponseCode, braviRenPointBalanceResponse.GetUserProfileResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    pointBalanceResponse.status = BraviRenPointBalanceCallStatus;
                }
            }
            catch
            {
                throw;
            }
        }

        private ServiceStatus GetMarsStatusFromBraviRenResponse(string responseErrorCode, string publicMessage)
        {
            ServiceStatus serviceStatus = null;

            try
            {
                // Provider codes are matched as exact strings. "01" and "07" map to
                // PARTICIPANT_ERROR, "02" to PAYMENT_POINTS_ERROR, "04" to FAILOVER_SUCCESS, and
                // "03" and "05" to PAYMENT_ERROR. Anything else, including "1" or null, maps to
                // UNKNOWN_ERROR.
                switch (responseErrorCode)
                {
                    case "01":
                    case "07":
                       // For the mapped codes, DetailedMessage keeps the ErrorFields detail
                       // template with placeholders and braces unreplaced, because no parameters
                       // are passed. The provider description goes to DisplayMessage only.
                       serviceStatus = PopulateStatus(ErrorFields.PARTICIPANT_ERROR, null, true);
                       serviceStatus.DisplayMessage = publicMessage; 
                       break;
                    case "02":
                       serviceStatus = PopulateStatus(ErrorFields.PAYMENT_POINTS_ERROR, null, true);
                       serviceStatus.DisplayMessage = publicMessage; 
                       break;
                    case "04":
                       serviceStatus = PopulateStatus(ErrorFields.FAILOVER_SUCCESS, null, true);
                       serviceStatus.DisplayMessage = publicMessage; 
                       break;
                    case "03":
                    case "05":
                       serviceStatus = PopulateStatus(ErrorFields.PAYMENT_ERROR, null, true);
                       serviceStatus.DisplayMessage = publicMessage; 
                       break;                    
                    default:
                        // For unknown codes the template detail is skipped, so DetailedMessage
                        // holds only the provider description, which is also the DisplayMessage.
                        serviceStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                        serviceStatus.DisplayMessage = publicMessage;
                        serviceStatus.DetailedMessage.Add(publicMessage);
                        break;
                }
            }
            catch
            {
                throw;
            }

            return serviceStatus;
        }

        private GetUserProfileResponse InvokeBraviRenForUserProfile(GetUserProfileRequest pointBalanceRequest, ApplicationData appData, out ServiceStatus serviceCallStatus)
        {

            MIWebServiceAwardConnectionSoapClient braviRenWebServiceClient = null;
            GetUserProfileResponse response = null;
            // The out status starts as an empty object, so the parameter has a value on every
            // path. The success branch and both catch branches each replace it with a populated
            // status.
            serviceCallStatus = new ServiceStatus();

            try
            {
                // The provider event is created and recorded with mode Attempted before the client
                // exists. A failure while constructing the client is therefore still recorded as a
                // failed provider call.
                this.InitializeProviderEvent(marsEvent, "GetUserProfile");

                // A new client is created for every call. finally releases it through CloseClient
                // whatever the outcome.
                braviRenWebServiceClient = new MIWebServiceAwardConnectionSoapClient();
                response = new GetUserProfileResponse();

                // The request is serialized to XML and passed through MaskSensitiveInfo before
                // logging, so elements listed in the SensitiveInfo setting are logged empty. The
                // masking works on a parsed copy of the text, so the request object actually sent
                // is not altered.
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Sending PointBalanceRequest to BraviRen", providerEvent, 
                    AppDomain.CurrentDomain.FriendlyName,MaskSensitiveInfo(SerializeObject(pointBalanceRequest)), Severity.Information);

                // StartDateTime is reset just before the network call, so the recorded duration
                // covers only the call and not event creation or logging.
                providerEvent.StartDateTime = DateTime.Now;
                // The whole wrapper was logged, but only its RequestObject is passed to the
                // client. The reply is stored in the new response wrapper's GetUserProfileResult.
                response.GetUserProfileResult = braviRenWebServiceClient.GetUserProfile(pointBalanceRequest.RequestObject);
                // UpdateProviderEvent stamps the end time and Success and hands the event to
                // CreateEvent again before the reply is logged.
                this.UpdateProviderEvent(Mode.Success);

                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Received PointBalanceResponse from BraviRen", providerEvent, AppDomain.CurrentDomain.FriendlyName, response, Severity.Information);
                // Success here means only that the call returned without an exception. The
                // provider's own ResponseCode is checked later by the caller.
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException timeoutException)
            {
                // TimeoutException is caught first, so timeouts get their own TIMEOUT status.
                // Every other exception, including service faults and communication errors, maps
                // to SUBSYTEM_EXCEPTION.
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.TIMEOUT, new Dictionary<string, string>(), true);
                // Errors are logged against providerEvent, not marsEvent, and are not rethrown, so
                // the caller learns of them only through the out status.
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, timeoutException, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            catch (Exception e)
            {
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            finally
            {
                // The client is closed, or aborted if it faulted, so no channel stays open.
                CloseClient(braviRenWebServiceClient);
                braviRenWebServiceClient = null;
            }

            // After a failure the value is null if the client constructor threw, or a response
            // whose GetUserProfileResult was never assigned if the call itself threw.
            return response;
        }

        /// <summary>
        /// Creates and records a child event named "BraviRen.&lt;operation&gt;", for example
        /// "BraviRen.GetUserProfile", under the given parent.
        /// </summary>
        private void InitializeProviderEvent(Obvifen.MMS.Entities.Performance.Interfaces.IEvent parentEvent, string operationName)
        {
            try
            {
                string serviceName = "BraviRen";
                // The client name is read from the marsEvent field rather than from parentEvent.
                // Every caller passes marsEvent as the parent, so both refer to the same event.
                this.providerEvent = this.InitializeEvent(string.Concat(serviceName, ".", operationName), marsEvent.ClientName, parentEvent);
                // CreateEvent is called here with the Attempted state, and UpdateProviderEvent
                // calls it again with the outcome. Each provider call therefore sends the same
                // event ID to CreateEvent twice.
                EventServiceHelper.CreateEvent(this.providerEvent as MMSEvent);
            }
            catch
            {
                throw;
            }
        }

        private Obvifen.MMS.Entities.Performance.Interfaces.IEvent InitializeEvent(string serviceCode, string clientName, Obvifen.MMS.Entities.Performance.Interfaces.IEvent parentEvent)
        {
            // This local shadows the marsEvent field, so the new child event is built without
            // touching the caller's event stored there.
            Obvifen.MMS.Entities.Performance.Interfaces.IEvent marsEvent = null;

            try
            {
                marsEvent = new MMSEvent();
                // The parent is stored only when it is an MMSEvent, because the as cast leaves
                // ParentEvent null for any other IEvent implementation. TransactionID is copied
                // either way.
                marsEvent.ParentEvent = parentEvent as MMSEvent;
                // A new GUID keeps each provider event distinct, while the copied TransactionID
                // ties it to the caller's transaction.
                marsEvent.EventID = Guid.NewGuid();
                marsEvent.TransactionID = parentEvent.TransactionID;
                // ServiceID is looked up from the dotted name that InitializeProviderEvent builds,
                // one name per provider operation.
                marsEvent.ServiceID = EventServiceHelper.GetServiceIdFromServiceCode(serviceCode);
                marsEvent.ClientName = clientName;
                marsEvent.StartDateTime = DateTime.Now;
                // Events start in mode Attempted. UpdateProviderEvent later replaces the mode with
                // Success or Failure.
                marsEvent.Mode = Mode.Attempted;
            }
            catch
            {
                throw;
            }

            return marsEvent;
        }

        private void UpdateProviderEvent(Mode mode)
        {
            try
            {
                // providerEvent must already have been set by InitializeProviderEvent. The end
                // time and mode are written, and then the event goes to CreateEvent again carrying
                // the outcome.
                this.providerEvent.EndDateTime = DateTime.Now;
                this.providerEvent.Mode = mode;
                EventServiceHelper.CreateEvent(this.providerEvent as MMSEvent);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Closes a provider client after its call so its channel and connection are released.
        /// A faulted client, or one that fails to close, is aborted instead.
        /// </summary>
        private static void CloseClient(MIWebServiceAwardConnectionSoapClient braviRenWebServiceClient)
        {
            if (null == braviRenWebServiceClient)
            {
                return;
            }

            try
            {
                // A faulted channel cannot be closed gracefully, so it is aborted. Close on a
                // healthy client shuts the channel down in an orderly way.
                if (braviRenWebServiceClient.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    braviRenWebServiceClient.Abort();
                }
                else
                {
                    braviRenWebServiceClient.Close();
                }
            }
            catch
            {
                // Close can itself throw, for example on a timeout or a communication error. Abort
                // then tears the channel down without waiting, and nothing is rethrown to the
                // invoke method.
                braviRenWebServiceClient.Abort();
            }
        }

        private GetUserProfileRequest BuildGetUserProfileRequest(ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            GetUserProfileRequest pointBalanceRequest = null;

            try
            {
                pointBalanceRequest = new GetUserProfileRequest();
                pointBalanceRequest.RequestObject = new UserProfileRequestDTO();

                // Both inputs may be null. Without an identity the request has no userLogin, and
                // without appData it has neither credentials nor programID, yet it is still built
                // and sent.
                if (null != participantIdentity)
                {
                    pointBalanceRequest.RequestObject.userLogin = participantIdentity.accountIdentifier;
                }
                if (null != appData)
                {
                    // Credentials come from application settings, not from appData. appData only
                    // decides whether they are added.
                    pointBalanceRequest.RequestObject.authObj = this.GetAuthenticationObject();
                    // ProgramId is read by attribute code from the application data and passed
                    // through unchanged.
                    pointBalanceRequest.RequestObject.programID = appData.GetAttributeValueByCd("ProgramId");
                }
            }
            catch
            {
                throw;
            }

            return pointBalanceRequest;
        }

        private ServiceStatus ValidatePointBalanceRequest()
        {
            ServiceStatus pointBalanceRequestStatus = null;

            try
            {
                // The point-balance path has its own validator, which also returns the success
                // status with no checks.
                pointBalanceRequestStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
            }
            catch
            {
                throw;
            }

            return pointBalanceRequestStatus;
        }

        private PointBalanceSearchResult InitializePointBalanceResponse()
        {
            PointBalanceSearchResult pointBalanceResponse = null;

            try
            {
                pointBalanceResponse = new PointBalanceSearchResult();
            }
            catch
            {
                throw;
            }

            return pointBalanceResponse;
        }

        private ServiceStatus PopulateStatus(string errorMessage, Dictionary<string, string> parameters, bool populateDetailedMessage)
        {
            int statusCode = 0;
            string detailedMessage;
            ServiceStatus serviceStatus = null;

            try
            {
                serviceStatus = new ServiceStatus();
                serviceStatus.DetailedMessage = new Collection<string>();

                // errorMessage is a '|'-separated template: part 0 is the numeric code, part 1 the
                // detail text and part 2 the status message. Part 2 must always exist, and part 1
                // must exist when populateDetailedMessage is true, or indexing throws. A null
                // errorMessage throws at Split.
                string[] errorData = errorMessage.Split('|');
                if (errorData.Length > 0)
                {
                    // A non-numeric code part gives StatusCode 0 rather than an exception.
                    serviceStatus.StatusCode = int.TryParse(errorData[0], out statusCode) ? statusCode : 0;

                    if (populateDetailedMessage)
                    {
                        // With null or an empty dictionary the loop below does not run, so braces
                        // stay in the detail text. For example, "7|{A} failed|Bad" with no
                        // parameters gives StatusCode 7, detail "{A} failed" and StatusMessage
                        // "Bad".
                        detailedMessage = errorData[1];

                        if (null != parameters)
                        {
                            foreach (KeyValuePair<string, string> parameter in parameters)
                            {
                                // Each key is replaced bare, and then all braces are stripped. For
                                // example, "Call {ExternalServiceCallName} failed" with the value
                                // "BraviRen" gives "Call BraviRen failed".
                                detailedMessage = detailedMessage.Replace(string.Format("{0}", parameter.Key), parameter.Value);
                                detailedMessage = detailedMessage.Replace("{", "");
                                detailedMessage = detailedMessage.Replace("}", "");
                            }
                        }

                        serviceStatus.DetailedMessage.Add(detailedMessage);
                    }

                    // StatusMessage is taken from part 2 whether or not the detail text was added.
                    serviceStatus.StatusMessage = errorData[2];
                }
            }
            catch
            {
                throw;
            }

            return serviceStatus;
        }

        /// <summary>
        /// This interface request for the redemption of award points earned. 
        /// This method requires details award points amount, participant identifier and order details.This method also requires several redeem detailed information. 
        /// </summary>
        /// <param name="data">Contains the redeem point details such as participant identifier, redeem order item details like order id, shipping information and contact numbers, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>RedeemPointsSearchResult</returns>
        public RedeemPointsSearchResult RedeemPoints(ImplementationDataObject data)
        {
            
            RedeemPointsSearchResult redeemPointResponse = null;
            try
            {
                // A payload that is not RedeemPointsSearchOptions arrives as null.
                // BuildRedeemPointsRequest then throws on it, which ends in the process-failure
                // status below.
                redeemPointResponse = this.RedeemPoints(data.MethodData as RedeemPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                redeemPointResponse = new RedeemPointsSearchResult();
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                redeemPointResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return redeemPointResponse;
            }

            return redeemPointResponse;
        }


        private RedeemPointsSearchResult RedeemPoints(RedeemPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            RedeemPointsSearchResult redeemPointResponse = null;

            try
            {
                marsEvent = iEvent;

                redeemPointResponse = this.InitializeRedeemPointsResponse();

                ProcessOrderRequest braviRenRedeemPointRequest;
                ServiceStatus redeemPointRequestStatus = this.ValidateRedeemPointsRequest();

                if (redeemPointRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    braviRenRedeemPointRequest = this.BuildRedeemPointsRequest(searchOptions, appData);
                    // The result is filled through ref, so the object from
                    // InitializeRedeemPointsResponse is returned on every branch.
                    this.ProcessRedeemPointsResponse(braviRenRedeemPointRequest, appData, ref redeemPointResponse);
                }
                else
                {
                    redeemPointResponse.status = redeemPointRequestStatus;
                }
            }
            catch
            {
                throw;
            }

            return redeemPointResponse;
        }

        private void ProcessRedeemPointsResponse(ProcessOrderRequest pRedeemPointsRequest, ApplicationData appData, ref RedeemPointsSearchResult redeemPointResponse)
        {
            try
            {
                ServiceStatus braviRenRedeemPointCallStatus;
                // The order call reports transport failures through the out status instead of
                // throwing. The status is checked before the reply is read.
                ProcessOrderResponse braviRenRedeemPointResponse = this.InvokeBraviRenForRedeemPoint(pRedeemPointsRequest,appData, out braviRenRedeemPointCallStatus);
                if (braviRenRedeemPointCallStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // redemptionDetails is created once the call returns, before the provider code
                    // is checked. It is present but empty on provider errors as well as on
                    // success.
                    redeemPointResponse.redemptionDetails = new RedemptionDetails();

                    if (null != braviRenRedeemPointResponse)
                    {
                        if (braviRenRedeemPointResponse.ProcessOrderResult.ResponseObject.ResponseCode == "0")
                        {
                            redeemPointResponse.transactionInformation = new TransactionInformation();
                            redeemPointResponse.status = new ServiceStatus();
                            // The provider's MIOrderID becomes the transaction reference.
                            // BuildCancelPointsRequest and BuildReturnPointsRequest send
                            // originalTransactionReferenceCode in a field with that same name.
                            redeemPointResponse.transactionInformation.transactionReferenceCode = braviRenRedeemPointResponse.ProcessOrderResult.MIOrderID;
                            redeemPointResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            redeemPointResponse.status = GetMarsStatusFromBraviRenResponse(braviRenRedeemPointResponse.ProcessOrderResult.ResponseObject.ResponseCode,
                                braviRenRedeemPointResponse.ProcessOrderResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    redeemPointResponse.status = braviRenRedeemPointCallStatus;
                }
            }
            catch
            {
                throw;
            }
        }

        private ProcessOrderResponse InvokeBraviRenForRedeemPoint(ProcessOrderRequest redeemPointRequest, ApplicationData appData, out ServiceStatus serviceCallStatus)
        {
            MIWebServiceAwardConnectionSoapClient braviRenWebServiceClient = null;
            // Unlike the user-profile call, the response wrapper is created before the try, so the
            // method never returns null. After a failure, its ProcessOrderResult was not assigned
            // here.
            ProcessOrderResponse response = new ProcessOrderResponse();
            serviceCallStatus = new ServiceStatus();

            try
            {
                // The provider event for orders is recorded under the ProcessOrder operation name.
                this.InitializeProviderEvent(marsEvent, "ProcessOrder");

                braviRenWebServiceClient = new MIWebServiceAwardConnectionSoapClient();

                // The order is logged as RedeemPointsRequest after masking, so shipping and
                // contact data appear in the log unless the SensitiveInfo setting names those
                // elements.
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Sending RedeemPointsRequest to BraviRen", providerEvent, AppDomain.CurrentDomain.FriendlyName, 
                    MaskSensitiveInfo(SerializeObject(redeemPointRequest)), Severity.Information);

                providerEvent.StartDateTime = DateTime.Now;
                response.ProcessOrderResult = braviRenWebServiceClient.ProcessOrder(redeemPointRequest.RequestObject);
                this.UpdateProviderEvent(Mode.Success);

                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Received RedeemPointsResponse from BraviRen", providerEvent, AppDomain.CurrentDomain.FriendlyName, response, Severity.Information);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException timeoutException)
            {
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.TIMEOUT, new Dictionary<string, string>(), true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, timeoutException, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            catch (Exception e)
            {
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            finally
            {
                CloseClient(braviRenWebServiceClient);
                braviRenWebServiceClient = null;
            }

            return response;
        }

        private ProcessOrderRequest BuildRedeemPointsRequest(RedeemPointsSearchOptions searchOptions, ApplicationData appData)
        {
            ProcessOrderRequest redeemPointRequest = null;

            try
            {
                redeemPointRequest = new ProcessOrderRequest();
                
                redeemPointRequest.RequestObject = new ProcessOrderRequestDTO();
                redeemPointRequest.RequestObject.clientOrder = new ClientOrderDTO();
                redeemPointRequest.RequestObject.ClientOrderLineItems = new ClientOrderLineItemDTOCollection();

                // searchOptions itself must not be null. A null participantIdentity only leaves
                // UserLogin unset.
                if (null != searchOptions.participantIdentity)
                {
                    redeemPointRequest.RequestObject.clientOrder.UserLogin = searchOptions.participantIdentity.accountIdentifier;
                }
                // With null appData the order has no credentials, ProgramID or StoreName. The
                // per-line StoreCode lookup below also throws for any item that has
                // itemInformation.
                if (null != appData)
                {
                    redeemPointRequest.RequestObject.authObj = this.GetAuthenticationObject();
                    redeemPointRequest.RequestObject.clientOrder.ProgramID = appData.GetAttributeValueByCd("ProgramId");
                    redeemPointRequest.RequestObject.clientOrder.StoreName = appData.GetAttributeValueByCd("StoreName");
                }
                // redemptionDetails must be non-null, and so must its items collection below. A
                // null there throws, and the public RedeemPoints turns it into the process-failure
                // status.
                if (null != searchOptions.redemptionDetails.redemptionInformation)
                {
                    // pointAmount goes through ToString and then int.Parse, so its text must be a
                    // whole number within int range. 500 works, while 500.5 or anything above
                    // 2147483647 throws.
                    redeemPointRequest.RequestObject.clientOrder.OrderTotalPoints = int.Parse(searchOptions.redemptionDetails.redemptionInformation.pointAmount.ToString());
                    redeemPointRequest.RequestObject.clientOrder.ClientTransactionID = searchOptions.redemptionDetails.redemptionInformation.invoiceId;
                }
                if (null != searchOptions.redemptionDetails.orderInformation)
                {
                    // The caller's current order ID becomes ClientOrderID. Without
                    // orderInformation it is not set.
                    redeemPointRequest.RequestObject.clientOrder.ClientOrderID = searchOptions.redemptionDetails.orderInformation.currentOrderId;
                }
                // The Count check needs a non-null items collection. An empty collection adds no
                // line items, and the order is sent with none.
                if (searchOptions.redemptionDetails.items.Count > 0)
                {                    
                    foreach (Item item in searchOptions.redemptionDetails.items)
                    {
                        ClientOrderLineItemDTO lineItem = new ClientOrderLineItemDTO();                        

                        if (null != item.itemInformation)
                        {
                            // orderItemLineNumber and quantity are strings parsed with int.Parse,
                            // so null, empty or non-numeric text such as "two" throws.
                            lineItem.LineNumber = int.Parse(item.itemInformation.orderItemLineNumber);
                            // StoreCode comes from appData for every line, not from the item.
                            lineItem.StoreCode = appData.GetAttributeValueByCd("StoreCode");
                            lineItem.Quantity = int.Parse(item.itemInformation.quantity);
                        }
                        if (null != item.catalogInformation)
                        {
                            lineItem.ProductID = item.catalogInformation.catalogItemNumber;
                            lineItem.ItemName = item.catalogInformation.catalogItemDescription;
                        }
                        if (null != item.shipToInformation)
                        {
                            lineItem.Email = item.shipToInformation.emailAddress;
                            if(null != item.shipToInformation.contactName)
                            {
                                lineItem.ShipFirstName = item.shipToInformation.contactName.firstName;
                                lineItem.ShipLastName = item.shipToInformation.contactName.lastName;
                            }
                            // Only the first address and the first contact number are used.
                            // addresses and contactNumbers must be non-null whenever
                            // shipToInformation is present, because Count is read before the
                            // element null check.
                            if (item.shipToInformation.addresses.Count > 0 && null != item.shipToInformation.addresses[0])
                            {
                                lineItem.ShipAddressLine1 = item.shipToInformation.addresses[0].addressLine1;
                                lineItem.ShipAddressLine2 = item.shipToInformation.addresses[0].addressLine2;
                                lineItem.ShipCity = item.shipToInformation.addresses[0].city;
                                lineItem.ShipPostalCode = item.shipToInformation.addresses[0].postalCode;
                                lineItem.ShipCountryCode = item.shipToInformation.addresses[0].countryCode;
                                // stateProvince is sent as given, without the USA/CAN handling
                                // applied when profiles are read.
                                lineItem.ShipStateProvinceCode = item.shipToInformation.addresses[0].stateProvince;
                            }
                            if (item.shipToInformation.contactNumbers.Count > 0 && null != item.shipToInformation.contactNumbers[0])
                            {
                                lineItem.Phone = item.shipToInformation.contactNumbers[0].phoneNumber;
                            }
                        }
                        // A line item is added for every entry, even one with no item, catalog or
                        // ship-to information; such a line keeps its default field values.
                        redeemPointRequest.RequestObject.ClientOrderLineItems.Add(lineItem);
                    }
                }                
            }
            catch
            {
                throw;
            }

            return redeemPointRequest;
        }



        private AdjustOrderRequest BuildCancelPointsRequest(CancelPointsSearchOptions searchOptions, ApplicationData appData)
        {
            AdjustOrderRequest cancelPointRequest = null;

            try
            {
                cancelPointRequest = new AdjustOrderRequest();

                cancelPointRequest.RequestObject = new AdjustOrderRequestDTO();
                cancelPointRequest.RequestObject.adjustOrder = new AdjustOrderDTO();
                cancelPointRequest.RequestObject.AdjustOrderLineItems = new AdjustOrderLineItemDTOCollection();

                if (null != searchOptions.participantIdentity)
                {
                    cancelPointRequest.RequestObject.adjustOrder.UserLogin = searchOptions.participantIdentity.accountIdentifier;
                }
                if (null != appData)
                {
                    cancelPointRequest.RequestObject.authObj = this.GetAuthenticationObject();
                    cancelPointRequest.RequestObject.adjustOrder.ProgramID = appData.GetAttributeValueByCd("ProgramId");
                    cancelPointRequest.RequestObject.adjustOrder.StoreName = appData.GetAttributeValueByCd("StoreName");
                }
                // pointAmount follows the same parsing rule as in redemption. The original
                // reference code is sent as MIOrderID, and invoiceId as the new client transaction
                // ID.
                if (null != searchOptions.cancelDetails.cancelInformation)
                {
                    cancelPointRequest.RequestObject.adjustOrder.OrderTotalAdjustPoints = int.Parse(searchOptions.cancelDetails.cancelInformation.pointAmount.ToString());
                    cancelPointRequest.RequestObject.adjustOrder.NewClientTransactionID = searchOptions.cancelDetails.cancelInformation.invoiceId;                   
                    cancelPointRequest.RequestObject.adjustOrder.MIOrderID = searchOptions.cancelDetails.cancelInformation.originalTransactionReferenceCode;
                }                
                if (null != searchOptions.cancelDetails.cancelOrderInformation)
                {
                    // Both the original and the new client order IDs come from
                    // cancelOrderInformation. Without it, neither is sent.
                    cancelPointRequest.RequestObject.adjustOrder.OriginalClientOrderID = searchOptions.cancelDetails.cancelOrderInformation.originalOrderId;
                    cancelPointRequest.RequestObject.adjustOrder.NewClientOrderID = searchOptions.cancelDetails.cancelOrderInformation.currentOrderId;
                }
                // cancelDetails and its items must be non-null. Cancel lines carry only line
                // number, quantity, product ID and name, with no store code or shipping data.
                if (searchOptions.cancelDetails.items.Count > 0)
                {
                    foreach (Item item in searchOptions.cancelDetails.items)
                    {
                        AdjustOrderLineItemDTO lineItem = new AdjustOrderLineItemDTO();

                        if (null != item.itemInformation)
                        {
                            lineItem.LineNumber = int.Parse(item.itemInformation.orderItemLineNumber);
                            lineItem.Quantity = int.Parse(item.itemInformation.quantity);
                        }
                        if (null != item.catalogInformation)
                        {
                            lineItem.ProductID = item.catalogInformation.catalogItemNumber;
                            lineItem.ItemName = item.catalogInformation.catalogItemDescription;
                        }                        
                        cancelPointRequest.RequestObject.AdjustOrderLineItems.Add(lineItem);
                    }
                }
            }
            catch
            {
                throw;
            }

            return cancelPointRequest;
        }

        private AdjustOrderRequest BuildReturnPointsRequest(ReturnPointsSearchOptions searchOptions, ApplicationData appData)
        {
            AdjustOrderRequest returnPointRequest = null;

            try
            {
                // This builds the same adjust-order request as BuildCancelPointsRequest, field for
                // field, but reads from returnDetails, returnInformation and
                // returnOrderInformation. On the wire, a return and a cancel with equal values
                // look the same.
                returnPointRequest = new AdjustOrderRequest();

                returnPointRequest.RequestObject = new AdjustOrderRequestDTO();
                returnPointRequest.RequestObject.adjustOrder = new AdjustOrderDTO();
                returnPointRequest.RequestObject.AdjustOrderLineItems = new AdjustOrderLineItemDTOCollection();

                if (null != searchOptions.participantIdentity)
                {
                    returnPointRequest.RequestObject.adjustOrder.UserLogin = searchOptions.participantIdentity.accountIdentifier;
                }
                if (null != appData)
                {
                    returnPointRequest.RequestObject.authObj = this.GetAuthenticationObject();
                    returnPointRequest.RequestObject.adjustOrder.ProgramID = appData.GetAttributeValueByCd("ProgramId");
                    returnPointRequest.RequestObject.adjustOrder.StoreName = appData.GetAttributeValueByCd("StoreName");
                }
                if (null != searchOptions.returnDetails.returnInformation)
                {
                    // As in the other builders, a fractional or out-of-range point amount makes
                    // int.Parse throw, which ends in the process-failure status.
                    returnPointRequest.RequestObject.adjustOrder.OrderTotalAdjustPoints = int.Parse(searchOptions.returnDetails.returnInformation.pointAmount.ToString());
                    returnPointRequest.RequestObject.adjustOrder.NewClientTransactionID = searchOptions.returnDetails.returnInformation.invoiceId;
                    returnPointRequest.RequestObject.adjustOrder.MIOrderID = searchOptions.returnDetails.returnInformation.originalTransactionReferenceCode;
                }
                if (null != searchOptions.returnDetails.returnOrderInformation)
                {
                    returnPointRequest.RequestObject.adjustOrder.OriginalClientOrderID = searchOptions.returnDetails.returnOrderInformation.originalOrderId;
                    returnPointRequest.RequestObject.adjustOrder.NewClientOrderID = searchOptions.returnDetails.returnOrderInformation.currentOrderId;
                }
                if (searchOptions.returnDetails.items.Count > 0)
                {
                    foreach (Item item in searchOptions.returnDetails.items)
                    {
                        AdjustOrderLineItemDTO lineItem = new AdjustOrderLineItemDTO();

                        if (null != item.itemInformation)
                        {
                            lineItem.LineNumber = int.Parse(item.itemInformation.orderItemLineNumber);
                            lineItem.Quantity = int.Parse(item.itemInformation.quantity);                            
                        }
                        if (null != item.catalogInformation)
                        {
                            lineItem.ProductID = item.catalogInformation.catalogItemNumber;
                            lineItem.ItemName = item.catalogInformation.catalogItemDescription;
                        }
                        returnPointRequest.RequestObject.AdjustOrderLineItems.Add(lineItem);
                    }
                }
            }
            catch
            {
                throw;
            }

            return returnPointRequest;
        }


        private void ProcessReturnPointsResponse(AdjustOrderRequest pReturnPointsRequest, ApplicationData appData, ref ReturnPointsSearchResult returnPointResponse)
        {
            try
            {
                ServiceStatus braviRenReturnPointCallStatus;
                AdjustOrderResponse braviRenReturnPointResponse = this.InvokeBraviRenForReturnPoint(pReturnPointsRequest,appData, out braviRenReturnPointCallStatus);
                if (braviRenReturnPointCallStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // returnDetails is created as soon as the call returns, so it is present,
                    // though empty, for both provider success and provider error.
                    returnPointResponse.returnDetails = new ReturnDetails();

                    if (null != braviRenReturnPointResponse)
                    {
                        if (braviRenReturnPointResponse.AdjustOrderResult.ResponseObject.ResponseCode == "0")
                        {
                            returnPointResponse.transactionInformation = new TransactionInformation();
                            returnPointResponse.status = new ServiceStatus();
                            // A return reports MITransactionID as its reference, as a cancel does.
                            returnPointResponse.transactionInformation.transactionReferenceCode = braviRenReturnPointResponse.AdjustOrderResult.MITransactionID;
                            returnPointResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            returnPointResponse.status = GetMarsStatusFromBraviRenResponse(braviRenReturnPointResponse.AdjustOrderResult.ResponseObject.ResponseCode,
                                braviRenReturnPointResponse.AdjustOrderResult.ResponseObject.ResponseDescription);
                        }
                    }
                }
                else
                {
                    returnPointResponse.status = braviRenReturnPointCallStatus;
                }
            }
            catch
            {
                throw;
            }
        }

        private AdjustOrderResponse InvokeBraviRenForReturnPoint(AdjustOrderRequest returnPointRequest, ApplicationData appData, out ServiceStatus serviceCallStatus)
        {
            MIWebServiceAwardConnectionSoapClient braviRenWebServiceClient = null;
            // The wrapper is created before the try, so the method never returns null. After a
            // failure, callers rely on the out status so they never read the unassigned
            // AdjustOrderResult.
            AdjustOrderResponse response = new AdjustOrderResponse();
            serviceCallStatus = new ServiceStatus();

            try
            {
                // Both cancels and returns are recorded under the "BraviRen.AdjustOrder" event
                // name.
                this.InitializeProviderEvent(marsEvent, "AdjustOrder");

                braviRenWebServiceClient = new MIWebServiceAwardConnectionSoapClient();

                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Sending ReturnPointsRequest to BraviRen", providerEvent, AppDomain.CurrentDomain.FriendlyName,
                    MaskSensitiveInfo(SerializeObject(returnPointRequest)), Severity.Information);

                providerEvent.StartDateTime = DateTime.Now;
                response.AdjustOrderResult = braviRenWebServiceClient.AdjustOrder(returnPointRequest.RequestObject);
                this.UpdateProviderEvent(Mode.Success);

                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("Received ReturnPointsResponse from BraviRen", providerEvent, AppDomain.CurrentDomain.FriendlyName, response, Severity.Information);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException timeoutException)
            {
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.TIMEOUT, new Dictionary<string, string>(), true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, timeoutException, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            catch (Exception e)
            {
                this.UpdateProviderEvent(Mode.Failure);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
            }
            finally
            {
                CloseClient(braviRenWebServiceClient);
                braviRenWebServiceClient = null;
            }

            return response;
        }

        private ServiceStatus ValidateRedeemPointsRequest()
        {
            ServiceStatus redeemPointsRequestStatus = null;

            try
            {
                redeemPointsRequestStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
            }
            catch
            {
                throw;
            }

            return redeemPointsRequestStatus;
        }

        private RedeemPointsSearchResult InitializeRedeemPointsResponse()
        {
            RedeemPointsSearchResult redeemPointsResponse = null;

            try
            {
                redeemPointsResponse = new RedeemPointsSearchResult();
            }
            catch
            {
                throw;
            }

            return redeemPointsResponse;
        }

        /// <summary>
        /// This interface request for retrieving details about the return of award points issued initially for giving an award. 
        /// This method requires transaction details such as original reference code, amount and invoice number.
        /// </summary>
        /// <param name="data">Contains the return points details such as participant identifier, return information, return order-information, original reference code, amount and invoice number, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>ReturnPointsSearchResult</returns>
        public ReturnPointsSearchResult ReturnPoints(ImplementationDataObject data)
        {
            ReturnPointsSearchResult returnPointResponse = null;
            try
            {
                // A payload that is not ReturnPointsSearchOptions arrives as null.
                // BuildReturnPointsRequest throws on it, ending in the process-failure status.
                returnPointResponse = this.ReturnPoints(data.MethodData as ReturnPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                returnPointResponse = new ReturnPointsSearchResult();
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                returnPointResponse.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return returnPointResponse;
            }

            return returnPointResponse;
        }


        private ReturnPointsSearchResult ReturnPoints(ReturnPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            ReturnPointsSearchResult returnPointResponse = null;

            try
            {
                marsEvent = iEvent;

                returnPointResponse = this.InitializeReturnPointsResponse();

                AdjustOrderRequest braviRenReturnPointRequest;
                ServiceStatus returnPointRequestStatus = this.ValidateReturnPointsRequest();

                if (returnPointRequestStatus.StatusCode == this.GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    braviRenReturnPointRequest = this.BuildReturnPointsRequest(searchOptions, appData);
                    // The result is filled through ref, so the object from
                    // InitializeReturnPointsResponse is the one returned.
                    this.ProcessReturnPointsResponse(braviRenReturnPointRequest, appData, ref returnPointResponse);
                }
                else
                {
                    returnPointResponse.status = returnPointRequestStatus;
                }
            }
            catch
            {
                throw;
            }

            return returnPointResponse;
        }
        

        private ServiceStatus ValidateReturnPointsRequest()
        {
            ServiceStatus returnPointsRequestStatus = null;

            try
            {
                returnPointsRequestStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
            }
            catch
            {
                throw;
            }

            return returnPointsRequestStatus;
        }

        private ReturnPointsSearchResult InitializeReturnPointsResponse()
        {
            ReturnPointsSearchResult returnPointsResponse = null;

            try
            {
                returnPointsResponse = new ReturnPointsSearchResult();
            }
            catch
            {
                throw;
            }

            return returnPointsResponse;
        }

        /// <summary>
        /// This interface request for the reversal of award points order that was not processed or rejected unintended .
        /// This method requires details award points amount, original reference code and reasons.
        /// </summary>
        /// <param name="data">Contains the award points and participant identifier information, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>ReversePointsSearchResult</returns>
        public ReversePointsSearchResult ReversePoints(ImplementationDataObject data)
        {
            ReversePointsSearchResult response = null;

            try
            {
                // The overload returns a NOT_IMPLEMENTED status without contacting the provider.
                // Only an exception while building or logging that status reaches the catch.
                response = this.ReversePoints(data.MethodData as ReversePointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                if (null == response)
                {
                    response = new ReversePointsSearchResult();
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                response.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return response;
            }

            return response;
        }

        /// <summary>
        /// This interface request for retrieving award points transactional histories.This method also requires account id of the user.
        /// </summary>
        /// <param name="data">Contains participant identifier such as id number, e-mail (converted to userName)and username.
        /// It could also have the transactions that may contain the transaction types (e.g. EARN, REDEEM, REFUND) and period range (begin date to end date),
        /// as well as the application data and the event instance used for logging and monitoring.</param>
        /// <returns>TransactionSearchResult</returns>
        public TransactionSearchResult TransactionHistory(ImplementationDataObject data)
        {
            TransactionSearchResult response = null;

            try
            {
                // Transaction history is answered by the not-implemented overload, so no provider
                // request is built.
                response = this.TransactionHistory(data.MethodData as TransactionSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                if (null == response)
                {
                    response = new TransactionSearchResult();
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                response.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return response;
            }

            return response;
        }

        /// <summary>
        /// This interface request for the holding / putting back on hold in study reliability award points earned from the previous program/account.
        /// Award points shall be put on hold for the time being for it to be redeem when a particular event occurs.
        /// This method requires details reliability award points amount, gifter information and participant information.
        /// </summary>
        /// <param name="data">Contains gifter identifier, participant identifier and point amount, the application data and the event instance used for logging and monitoring.</param>
        /// <returns>HoldPointsSearchResult</returns>
        public HoldPointsSearchResult HoldPoints(ImplementationDataObject data)
        {
            HoldPointsSearchResult response = null;

            try
            {
                // Holding points is answered by the not-implemented overload, so the result
                // carries only a status.
                response = this.HoldPoints(data.MethodData as HoldPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception e)
            {
                if (null == response)
                {
                    response = new HoldPointsSearchResult();
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                response.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return response;
            }

            return response;
        }

        /// <summary>
        /// This interface request for the checking if the BraviRen service is available for request or not.
        /// </summary>
        /// <returns>ServiceStausSearchResult</returns>
        public ServiceStausSearchResult ServiceStatusCheck(ImplementationDataObject data)
        {
            ServiceStausSearchResult response = null;

            try
            {
                // The status check never contacts the provider. It reports NOT_IMPLEMENTED rather
                // than the service's availability.
                response = this.ServiceStatusCheck(data.MethodData as ServiceStatusCheckSearchOptions, data.appData,data.iEvent);
            }
            catch (Exception e)
            {
                if (null == response)
                {
                    response = new ServiceStausSearchResult();
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("ExternalServiceCallName", "BraviRen");
                parameter.Add("ErrorCode", this.GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE).ToString());
                parameter.Add("ErrorDescription", "ProcessingError");
                response.status = this.PopulateStatus(ErrorFields.PROCESS_FAILURE, parameter, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, e, AppDomain.CurrentDomain.FriendlyName, Severity.Error);
                return response;
            }

            return response;
        }


        private AuthenticationObject GetAuthenticationObject()
        {
            AuthenticationObject authenticationObject = new AuthenticationObject();

            // A missing MISVC_UserName or MISVC_Password setting makes ToString throw
            // NullReferenceException, which the entry point turns into the process-failure status.
            authenticationObject.UserName = ConfigurationManager.AppSettings["MISVC_UserName"].ToString();
            // The password setting holds Base64 text whose bytes are decrypted by
            // AESEncryptionDecryption. A value that is not valid Base64 throws FormatException
            // before decryption starts.
            authenticationObject.Password = AESEncryptionDecryption.DecryptStringFromBytes_Aes(Convert.FromBase64String(ConfigurationManager.AppSettings["MISVC_Password"].ToString()));

            return authenticationObject;
        }

        private string MaskSensitiveInfo(string message)
        {

            string sensitivedataconfig = string.Empty;
            int xpathdepth = 0;
            string[] sensitiveparameters;
            string[] xpathparameters;
            string transactionnamespace=string.Empty;
            string xpath = string.Empty;
            string action=string.Empty;
            string unitDepthParameter=string.Empty;
            string returnValue = string.Empty;
            string xpathobject = string.Empty;

            try
            {
                if (!String.IsNullOrWhiteSpace(message))
                {
                    XElement xe;

                    try
                    {
                        // The message is parsed first only to check that it is XML. Text that does
                        // not parse is returned unchanged, unmasked.
                        xe = XElement.Parse(message);
                    }
                    catch (Exception)
                    {
                        return message;
                    }

                    // The reader is used only for its name table, which backs the namespace
                    // manager below.
                    XmlReader xr = XmlReader.Create(new StringReader(message));

                    if (ConfigurationManager.AppSettings["SensitiveInfo"] != null)
                    {
                        sensitivedataconfig = ConfigurationManager.AppSettings["SensitiveInfo"];
                    }

                    if (!String.IsNullOrWhiteSpace(sensitivedataconfig) && null != xr)
                    {
                        XmlNameTable nt = xr.NameTable;
                        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(nt);

                        // Each SensitiveInfo entry has the form namespace|path|depth|action, and
                        // entries are separated by ';'.
                        sensitiveparameters = sensitivedataconfig.Split(';');
                        if (null != sensitiveparameters && sensitiveparameters.Length > 0)
                        {                           
                            foreach (string parameter in sensitiveparameters)
                            {
                                xpathparameters = parameter.Split('|');
                                // Entries with fewer than four '|'-separated parts are skipped, as
                                // are entries whose depth part is not an integer.
                                if ((null != xpathparameters) && (xpathparameters.Length > 3))
                                {
                                    transactionnamespace = xpathparameters[0];
                                    xpath = xpathparameters[1];
                                    unitDepthParameter = xpathparameters[2];
                                    action = xpathparameters[3];
                                    if (int.TryParse(unitDepthParameter,out xpathdepth))
                                    {                                      
                                        // The entry's namespace is bound to the prefix a, because
                                        // an XPath expression cannot match elements in a default
                                        // namespace without a prefix.
                                        namespaceManager.AddNamespace("a", transactionnamespace);
                                        // Every '/' in the path becomes '/a:', and '//a:' is put
                                        // in front. A path "x/y" is therefore searched as
                                        // "//a:x/a:y" anywhere in the document.
                                        xpath = xpath.Replace("/", "/a:");
                                        // The depth filter keeps only matches whose count of
                                        // ancestors plus self equals the configured depth, with
                                        // the root counting as 1. For example, "x/y" with depth 3
                                        // matches y only where x is a child of the root.
                                        var sensitiveInfos = xe.XPathSelectElements("//a:" + xpath, namespaceManager).Where(element => element.AncestorsAndSelf().Count().Equals(xpathdepth));
                                        if (null != sensitiveInfos)
                                        {
                                            foreach (XElement sensitiveInfo in sensitiveInfos)
                                            {
                                                // Only the action CLEAR changes anything. Other
                                                // actions are parsed and ignored, and the matched
                                                // elements keep their content.
                                                if (null != sensitiveInfo && action == "CLEAR")
                                                {
                                                    Clear(sensitiveInfo);
                                                }
                                            }
                                        }
                                    }                                    
                                }
                            }
                        }

                        // The logged text is re-serialized from the modified element tree, not the
                        // original string with edits, so formatting can differ from the input.
                        xpathobject = xe.ToString();
                    }
                }
            }
            catch {

            }

             // An exception during masking is swallowed. The text returned is whatever xpathobject
             // held at that point, and it is set only once every configured entry has been
             // applied.
             return xpathobject;
        }

        private void Clear(XElement node)
        {
            if (null != node)
            {
                // Setting Value removes all child nodes and text, so a cleared element stays in
                // the XML but shows as empty.
                node.Value = String.Empty;
            }
        }

        private static string SerializeObject(object objToSerialize)
        {
            XmlSerializer xmlSerializer = null;
            StringWriter stringWriter = null;
            XmlSerializerNamespaces ns = null;
            string message = string.Empty;

            try
            {
                // A null object serializes to an empty string, which is then logged as empty.
                if (null != objToSerialize)
                {
                    // The serializer is built for the runtime type, so a derived object is written
                    // with its own members.
                    xmlSerializer = new XmlSerializer(objToSerialize.GetType());
                    ns = new XmlSerializerNamespaces();                    
                    ns.Add("", ""); //to remove namespaces
                    stringWriter = new StringWriter();
                    // Passing the empty prefix mapping stops XmlSerializer from adding its default
                    // xsi and xsd namespace declarations to the root element.
                    xmlSerializer.Serialize(stringWriter, objToSerialize, ns);
                    message = stringWriter.ToString();
                    // This removes the utf-16 XML declaration written by StringWriter and the
                    // line end after it, whether CRLF or LF.
                    message = message.Substring(message.IndexOf("?>") + 2).TrimStart();
                }

            }
            catch
            {
                throw;
            }

            return message;
        }


        /// <summary>
        /// The finalizer runs only if Dispose was not called, because Dispose suppresses
        /// finalization. It passes false so no managed objects are touched from the finalizer
        /// thread.
        /// </summary>
        ~BraviRenPointBankService()
        {
            // Do not re-create Dispose clean-up code here. 
            // Calling Dispose(false) is optimal for readability and maintainability. 
            this.Dispose(false);

        }  // Dispose 

        /// <summary> 
        /// Implements IDisposable.  Simply calls our Dispose(bool) function, passing in TRUE to dispose 
        /// both managed and unmanaged resources. 
        /// </summary> 
        public void Dispose()
        {
            this.Dispose(true);

            // Suppressing finalization after an explicit Dispose spares the garbage collector a
            // finalizer pass for this object.
            GC.SuppressFinalize(this);

        }  // Dispose 

        /// <summary>
        /// This is set on the first Dispose call. Later calls find it true and do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary> 
        /// Private Dispose routine.  Only gets called under two conditions: 
        /// 
        /// 1.  We explicitly dispose the object, in which case we will Dispose both 
        ///     managed and unmanaged resources. 
        /// 2.  The garbage collector disposes of the object, in which case we are only 
        ///     allowed to Dispose of our unmanaged resources. 
        /// </summary> 
        protected virtual void Dispose(bool disposeManagedResources)
        {
            // Dispose(bool) only sets the flag. Provider clients are opened and closed inside each
            // call, so this object keeps no client between calls.
            if (!this.disposed)
            {
                this.disposed = true;
            }

        }  // Dispose 

        #region ITestImpl Members


        /// <summary>
        /// This overload stores the event, builds a NOT_IMPLEMENTED status and logs the result at
        /// Information level against the caller's event. Exceptions are rethrown to the
        /// ImplementationDataObject wrapper.
        /// </summary>
        public ReversePointsSearchResult ReversePoints(ReversePointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult reversePointsResponse = null;

            try
            {
                marsEvent = iEvent;

                reversePointsResponse = new ReversePointsSearchResult();
                // With null parameters, PopulateStatus keeps the NOT_IMPLEMENTED detail template
                // verbatim, braces included.
                reversePointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ReversePointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, reversePointsResponse, Severity.Information);
            }
            catch
            {
                throw;
            }

            return reversePointsResponse;
        }

        /// <summary>
        /// Issuing points is not carried out against the provider. This overload stores the event,
        /// returns NOT_IMPLEMENTED and logs the result, and the wrapper turns any exception into a
        /// process failure.
        /// </summary>
        public IssuePointsSearchResult IssuePoints(IssuePointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult issuePointsResponse = null;

            try
            {
                marsEvent = iEvent;

                issuePointsResponse = new IssuePointsSearchResult();
                issuePointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("IssuePointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, issuePointsResponse, Severity.Information);
            }
            catch
            {
                throw;
            }

            return issuePointsResponse;
        }

        /// <summary>
        /// Transaction history returns NOT_IMPLEMENTED without reading the search options or the
        /// application data.
        /// </summary>
        public TransactionSearchResult TransactionHistory(TransactionSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.TransactionSearchResult transactionResponse = null;

            try
            {
                marsEvent = iEvent;

                transactionResponse = new TransactionSearchResult();
                transactionResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("TransactionHistoryResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, transactionResponse, Severity.Information);
            }
            catch
            {
                throw;
            }

            return transactionResponse;
        }

        /// <summary>
        /// Holding points returns NOT_IMPLEMENTED, and the result is logged at Information level,
        /// not as an error.
        /// </summary>
        public HoldPointsSearchResult HoldPoints(HoldPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult holdPointsResponse = null;

            try
            {
                marsEvent = iEvent;

                holdPointsResponse = new HoldPointsSearchResult();
                holdPointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("HoldPointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, holdPointsResponse, Severity.Information);
            }
            catch
            {
                throw;
            }

            return holdPointsResponse;
        }

        /// <summary>
        /// The service status check builds a NOT_IMPLEMENTED status without calling the provider,
        /// so a caller cannot use it to tell whether the service is reachable.
        /// </summary>
        public ServiceStausSearchResult ServiceStatusCheck(ServiceStatusCheckSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult serviceStatusCheckResponse = null;

            try
            {
                marsEvent = iEvent;

                serviceStatusCheckResponse = new ServiceStausSearchResult();
                serviceStatusCheckResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                MarsFramework.Helpers.EventServiceHelper.MakeLogEntry("ServiceStatusCheckResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, serviceStatusCheckResponse, Severity.Information);
            }
            catch
            {
                throw;
            }

            return serviceStatusCheckResponse;
        }

        #endregion
    }
}
