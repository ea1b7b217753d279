#pragma warning disable 1591

namespace BraviRen {
    [System.ServiceModel.MessageContractAttribute(WrapperName="AdjustOrderResponse", WrapperNamespace="http://ws.ppmsuite.com/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdjustOrderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.ppmsuite.com/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.AdjustOrderResponseDTO AdjustOrderResult;
        
        public AdjustOrderResponse() {
        }
        
        public AdjustOrderResponse(BraviRen.AdjustOrderResponseDTO AdjustOrderResult) {
            this.AdjustOrderResult = AdjustOrderResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MIWebServiceAwardConnectionSoapClient : System.ServiceModel.ClientBase<BraviRen.IMIWebServiceAwardConnectionSoap>, BraviRen.IMIWebServiceAwardConnectionSoap {
        
        public MIWebServiceAwardConnectionSoapClient() {
        }
        
        public MIWebServiceAwardConnectionSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MIWebServiceAwardConnectionSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MIWebServiceAwardConnectionSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MIWebServiceAwardConnectionSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BraviRen.GetUserProfileResponse BraviRen.IMIWebServiceAwardConnectionSoap.GetUserProfile(BraviRen.GetUserProfileRequest request) {
            return base.Channel.GetUserProfile(request);
        }
        
        public BraviRen.UserProfileResponseDTO GetUserProfile(BraviRen.UserProfileRequestDTO RequestObject) {
            BraviRen.GetUserProfileRequest inValue = new BraviRen.GetUserProfileRequest();
            inValue.RequestObject = RequestObject;
            BraviRen.GetUserProfileResponse retVal = ((BraviRen.IMIWebServiceAwardConnectionSoap)(this)).GetUserProfile(inValue);
            return retVal.GetUserProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BraviRen.ProcessOrderResponse BraviRen.IMIWebServiceAwardConnectionSoap.ProcessOrder(BraviRen.ProcessOrderRequest request) {
            return base.Channel.ProcessOrder(request);
        }
        
        public BraviRen.ProcessOrderResponseDTO ProcessOrder(BraviRen.ProcessOrderRequestDTO RequestObject) {
            BraviRen.ProcessOrderRequest inValue = new BraviRen.ProcessOrderRequest();
            inValue.RequestObject = RequestObject;
            BraviRen.ProcessOrderResponse retVal = ((BraviRen.IMIWebServiceAwardConnectionSoap)(this)).ProcessOrder(inValue);
            return retVal.ProcessOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BraviRen.AdjustOrderResponse BraviRen.IMIWebServiceAwardConnectionSoap.AdjustOrder(BraviRen.AdjustOrderRequest request) {
            return base.Channel.AdjustOrder(request);
        }
        
        public BraviRen.AdjustOrderResponseDTO AdjustOrder(BraviRen.AdjustOrderRequestDTO RequestObject) {
            BraviRen.AdjustOrderRequest inValue = new BraviRen.AdjustOrderRequest();
            inValue.RequestObject = RequestObject;
            BraviRen.AdjustOrderResponse retVal = ((BraviRen.IMIWebServiceAwardConnectionSoap)(this)).AdjustOrder(inValue);
            return retVal.AdjustOrderResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUserProfile", WrapperNamespace="http://ws.rewardsvc.example/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetUserProfileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.UserProfileRequestDTO RequestObject;
        
        public GetUserProfileRequest() {
        }
        
        public GetUserProfileRequest(BraviRen.UserProfileRequestDTO RequestObject) {
            this.RequestObject = RequestObject;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUserProfileResponse", WrapperNamespace="http://ws.rewardsvc.example/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetUserProfileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.UserProfileResponseDTO GetUserProfileResult;
        
        public GetUserProfileResponse() {
        }
        
        public GetUserProfileResponse(BraviRen.UserProfileResponseDTO GetUserProfileResult) {
            this.GetUserProfileResult = GetUserProfileResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProcessOrder", WrapperNamespace="http://ws.rewardsvc.example/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProcessOrderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.ProcessOrderRequestDTO RequestObject;
        
        public ProcessOrderRequest() {
        }
        
        public ProcessOrderRequest(BraviRen.ProcessOrderRequestDTO RequestObject) {
            this.RequestObject = RequestObject;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProcessOrderResponse", WrapperNamespace="http://ws.rewardsvc.example/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProcessOrderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.ProcessOrderResponseDTO ProcessOrderResult;
        
        public ProcessOrderResponse() {
        }
        
        public ProcessOrderResponse(BraviRen.ProcessOrderResponseDTO ProcessOrderResult) {
            this.ProcessOrderResult = ProcessOrderResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AdjustOrder", WrapperNamespace="http://ws.rewardsvc.example/AwardConnectionGeneric", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdjustOrderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BraviRen.AdjustOrderRequestDTO RequestObject;
        
        public AdjustOrderRequest() {
        }
        
        public AdjustOrderRequest(BraviRen.AdjustOrderRequestDTO RequestObject) {
            this.RequestObject = RequestObject;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class AuthenticationObject {
        
        public string UserName;
        
        public string Password;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class ResponseDTO {
        
        public string ResponseCode;
        
        public string ResponseDescription;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class UserProfileRequestDTO {
        
        public BraviRen.AuthenticationObject authObj;
        
        public string programID;
        
        public string userLogin;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class UserProfileResponseDTO {
        
        public BraviRen.ResponseDTO ResponseObject;
        
        public string UserLogin;
        
        public string FirstName;
        
        public string LastName;
        
        public string Email;
        
        public string Phone;
        
        public string BusinessName;
        
        public string AddressLine1;
        
        public string AddressLine2;
        
        public string City;
        
        public string StateProvinceCode;
        
        public string StateProvinceName;
        
        public string PostalCode;
        
        public string CountryCode;
        
        public int PointBalance;
        
        public decimal PointDollarValue;
        
        public bool AllowRedeem;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class ProcessOrderRequestDTO {
        
        public BraviRen.AuthenticationObject authObj;
        
        public BraviRen.ClientOrderDTO clientOrder;
        
        public BraviRen.ClientOrderLineItemDTOCollection ClientOrderLineItems;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class ClientOrderDTO {
        
        public string ProgramID;
        
        public string StoreName;
        
        public string UserLogin;
        
        public string ClientOrderID;
        
        public string ClientTransactionID;
        
        public int OrderTotalPoints;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class ClientOrderLineItemDTO {
        
        public int LineNumber;
        
        public string StoreCode;
        
        public string ProductID;
        
        public string ItemName;
        
        public int Quantity;
        
        public string ShipFirstName;
        
        public string ShipLastName;
        
        public string ShipAddressLine1;
        
        public string ShipAddressLine2;
        
        public string ShipCity;
        
        public string ShipStateProvinceCode;
        
        public string ShipPostalCode;
        
        public string ShipCountryCode;
        
        public string Phone;
        
        public string Email;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class ProcessOrderResponseDTO {
        
        public BraviRen.ResponseDTO ResponseObject;
        
        public string MIOrderID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class AdjustOrderRequestDTO {
        
        public BraviRen.AuthenticationObject authObj;
        
        public BraviRen.AdjustOrderDTO adjustOrder;
        
        public BraviRen.AdjustOrderLineItemDTOCollection AdjustOrderLineItems;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class AdjustOrderDTO {
        
        public string ProgramID;
        
        public string StoreName;
        
        public string UserLogin;
        
        public string MIOrderID;
        
        public string OriginalClientOrderID;
        
        public string NewClientOrderID;
        
        public string NewClientTransactionID;
        
        public int OrderTotalAdjustPoints;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class AdjustOrderLineItemDTO {
        
        public int LineNumber;
        
        public string ProductID;
        
        public string ItemName;
        
        public int Quantity;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric")]
    public partial class AdjustOrderResponseDTO {
        
        public BraviRen.ResponseDTO ResponseObject;
        
        public string MITransactionID;
    }
    
    public class AdjustOrderLineItemDTOCollection : System.Collections.ObjectModel.Collection<BraviRen.AdjustOrderLineItemDTO> {
        
        public AdjustOrderLineItemDTOCollection() {
        }
    }
    
    public class ClientOrderLineItemDTOCollection : System.Collections.ObjectModel.Collection<BraviRen.ClientOrderLineItemDTO> {
        
        public ClientOrderLineItemDTOCollection() {
        }
    }
}

#pragma warning restore 1591
