// Stand-in for the interfaces of the maker's library VCLib.Smev, which is not here:
// only the members that the project calls.
using System;
using System.Xml;

namespace VCLib.Smev.Interfaces
{
    public enum RejectCode
    {
        NO_DATA
    }

    public interface ISMEVMessageExchangePortTypeClient
    {
        IMessageMetadata SendRequest(ISenderProvidedRequestData senderProvidedRequestData, AttachmentContentList attachmentContentList, XmlElement callerInformationSystemSignature, FtpAttachment[] ftpAttachments, out XmlElement error);
        IGetRequestResponseRequestMessage GetRequestResponse(IMessageTypeSelector messageTypeSelector, XmlElement callerInformationSystemSignature);
        ISendResponseResponseMessage SendResponse(ISenderProvidedResponseData senderProvidedResponseData, AttachmentContentList attachmentContentList, XmlElement callerInformationSystemSignature, out XmlElement error);
        IGetResponseResponseResponseMessage GetResponseResponse(IMessageTypeSelector messageTypeSelector, XmlElement callerInformationSystemSignature);
        void SendAck(IAckTargetMessage ackTargetMessage, XmlElement callerInformationSystemSignature);
    }

    public interface IMessageTypeSelector
    {
        void SetMessageType(string messageType);
        void SetNamespaceURI(string namespaceUri);
        void SetSignedBy(string signedBy);
        void SetTimestamp(DateTime timestamp);
        string GetMessageType();
    }

    public interface IAckTargetMessage
    {
        void setPositiveProcessingResult(bool accepted);
        void SetSignedBy(string signedBy);
        void SetMessageId(string messageId);
    }

    public interface ISenderProvidedRequestData
    {
        void SetMessageID(string messageId);
        void setSenderProvidedRequestDataSignedBy(string signedBy);
        void setMessagePrimaryContent(XmlElement content);
        XmlElement getMessagePrimaryContent();
        void setTestMessage(Void testMessage);
    }

    public interface ISenderProvidedResponseData
    {
        void SetMessageID(string messageId);
        void setSenderProvidedResponseDataSignedBy(string signedBy);
        void SetReplyTo(string replyTo);
        void setMessagePrimaryContent(XmlElement content);
        XmlElement getMessagePrimaryContent();
        void setRequestRejected(RequestRejected requestRejected);
        RequestRejected getRequestRejected();
    }

    public interface IMessageMetadata
    {
        string getMessageId();
        string getId();
        string getMessageType();
        string GetStatus();
    }

    public interface IGetRequestResponseRequestMessage
    {
        Message getRequest();
        AttachmentContentList getAttachmentContentList();
    }

    public interface IGetResponseResponseResponseMessage
    {
        Message getResponse();
    }

    public interface ISendResponseResponseMessage
    {
    }
}
