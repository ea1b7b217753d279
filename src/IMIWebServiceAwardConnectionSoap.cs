namespace BraviRen {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.rewardsvc.example/AwardConnectionGeneric", ConfigurationName="IMIWebServiceAwardConnectionSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IMIWebServiceAwardConnectionSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.rewardsvc.example/AwardConnectionGeneric/GetUserProfile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserProfileResponse GetUserProfile(GetUserProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.rewardsvc.example/AwardConnectionGeneric/ProcessOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProcessOrderResponse ProcessOrder(ProcessOrderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.rewardsvc.example/AwardConnectionGeneric/AdjustOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AdjustOrderResponse AdjustOrder(AdjustOrderRequest request);
    }
}
