// Stand-in for SMEV 3 itself, the state's message exchange, which is not here: a folder on this
// machine (see SlotHolder032.cs) through which the programs on it exchange their messages.
//   requests/   requests that wait for GetRequest;
//   responses/  answers (to a ReplyTo) that wait for GetResponse;
//   taken/      messages handed out and not yet acknowledged, as <MessageId>.xml.
// GetRequest and GetResponse hand out the oldest file (by its time, then its name) whose XML has the
// root element and namespace asked for, once, also among processes; SendAck removes it.
// A message is a file *.xml of the store's own plain XML; one put into requests/ or responses/ by
// hand is handed out as well:
//   <Message MessageId="id" ReplyTo="id of the request answered" SignedBy="..." TestMessage="true">
//     <Content><Root xmlns="urn:namespace">...</Root></Content>     the XML; none in a reject
//     <Rejected Code="NO_DATA">reason</Rejected>                     a reject
//     <File Name="name.pdf">the bytes in base64</File>               attached files, any number
//     <FtpFile Path="folder/name.pdf" User="user" Password="password" />   FTP attachments, any number
//   </Message>
// The ReplyTo of a request handed out is its MessageId.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using VCLib.Smev.Interfaces;

namespace VCLib.Smev
{
    public class MessageStore : ISMEVMessageExchangePortTypeClient
    {
        internal static readonly string[] Boxes = { "requests", "responses", "taken" };

        private readonly string folder;

        internal MessageStore(string folder)
        {
            this.folder = folder;
        }

        public IMessageMetadata SendRequest(ISenderProvidedRequestData senderProvidedRequestData, AttachmentContentList attachmentContentList, XmlElement callerInformationSystemSignature, FtpAttachment[] ftpAttachments, out XmlElement error)
        {
            Message message = (Message)senderProvidedRequestData;
            message.Files = attachmentContentList;
            message.FtpFiles = ftpAttachments;
            error = null;
            return Put(message, "requests", "REQUEST", "requestIsQueued");
        }

        public ISendResponseResponseMessage SendResponse(ISenderProvidedResponseData senderProvidedResponseData, AttachmentContentList attachmentContentList, XmlElement callerInformationSystemSignature, out XmlElement error)
        {
            Message message = (Message)senderProvidedResponseData;
            if (string.IsNullOrEmpty(message.ReplyTo))
                throw new ArgumentException("Не указан ReplyTo: неизвестно, кому направить ответ");
            message.Files = attachmentContentList;
            error = null;
            return Put(message, "responses", "RESPONSE", "responseIsQueued");
        }

        public IGetRequestResponseRequestMessage GetRequestResponse(IMessageTypeSelector messageTypeSelector, XmlElement callerInformationSystemSignature)
        {
            Message request = Take((MessageTypeSelector)messageTypeSelector, "requests", "REQUEST", "requestIsDelivered");
            if (request != null && request.ReplyTo == null)
                request.ReplyTo = request.MessageId;
            return request;
        }

        public IGetResponseResponseResponseMessage GetResponseResponse(IMessageTypeSelector messageTypeSelector, XmlElement callerInformationSystemSignature)
        {
            return Take((MessageTypeSelector)messageTypeSelector, "responses", "RESPONSE", "responseIsDelivered");
        }

        public void SendAck(IAckTargetMessage ackTargetMessage, XmlElement callerInformationSystemSignature)
        {
            string messageId = ((AckTargetMessage)ackTargetMessage).MessageId;
            if (string.IsNullOrEmpty(messageId))
                throw new ArgumentException("Не указан MessageID подтверждаемого сообщения");
            string file = Path.Combine(folder, "taken", messageId + ".xml");
            if (Path.GetFileName(file) != messageId + ".xml" || !File.Exists(file))
                throw new ArgumentException("Сообщение с MessageID " + messageId + " не было получено или уже подтверждено");
            File.Delete(file);
        }

        private Message Put(Message message, string box, string messageType, string status)
        {
            message.Id = DateTime.UtcNow.Ticks + "_" + message.MessageId;
            message.MessageType = messageType;
            message.Status = status;
            string file = Path.Combine(folder, box, message.Id);
            message.Save(file + ".tmp");
            File.Move(file + ".tmp", file + ".xml");
            return message;
        }

        private Message Take(MessageTypeSelector selector, string box, string messageType, string status)
        {
            foreach (FileInfo file in new DirectoryInfo(Path.Combine(folder, box)).GetFiles("*.xml").OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name, StringComparer.Ordinal))
            {
                try
                {
                    Message message = Message.Load(file.FullName);
                    XmlElement content = message.Content;
                    if (content != null && !(Matches(selector.MessageType, content.LocalName) && Matches(selector.NamespaceURI, content.NamespaceURI)))
                        continue;
                    File.Move(file.FullName, Path.Combine(folder, "taken", message.MessageId + ".xml"));
                    message.MessageType = messageType;
                    message.Status = status;
                    return message;
                }
                catch (IOException)
                {
                    // another process has taken it meanwhile
                }
            }
            return null;
        }

        private static bool Matches(string wanted, string actual)
        {
            return string.IsNullOrEmpty(wanted) || wanted == actual;
        }
    }
}
