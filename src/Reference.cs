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
