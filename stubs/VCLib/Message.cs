// Stand-in for the message types of the maker's library VCLib.Smev, which is not here.
// One class, Message, stands for a message in every shape that the callers see it in: the data
// that is sent (SenderProvidedRequestData, SenderProvidedResponseData), the answer to a send
// (metadata) and what GetRequest and GetResponse hand out. It reads and writes itself in the
// store's own XML, described in MessageStore.cs.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using VCLib.Smev.Interfaces;

namespace VCLib.Smev
{
    public class Message : ISenderProvidedRequestData, ISenderProvidedResponseData, IMessageMetadata, ISendResponseResponseMessage,
        IGetRequestResponseRequestMessage, IGetResponseResponseResponseMessage
    {
        internal string MessageId, Id, MessageType, Status, SignedBy, ReplyTo;
        internal bool TestMessage;
        internal XmlElement Content;
        internal RequestRejected Rejected;
        internal AttachmentContentList Files;
        internal FtpAttachment[] FtpFiles;

        public void SetMessageID(string messageId) { MessageId = messageId; }
        public void setSenderProvidedRequestDataSignedBy(string signedBy) { SignedBy = signedBy; }
        public void setSenderProvidedResponseDataSignedBy(string signedBy) { SignedBy = signedBy; }
        public void SetReplyTo(string replyTo) { ReplyTo = replyTo; }
        public void setMessagePrimaryContent(XmlElement content) { Content = content; }
        public XmlElement getMessagePrimaryContent() { return Content; }
        public void setTestMessage(Void testMessage) { TestMessage = testMessage != null; }
        public void setRequestRejected(RequestRejected requestRejected) { Rejected = requestRejected; }
        public RequestRejected getRequestRejected() { return Rejected; }

        public string getMessageId() { return MessageId; }
        public string getId() { return Id; }
        public string getMessageType() { return MessageType; }
        public string GetStatus() { return Status; }

        public Message getRequest() { return this; }
        public Message getResponse() { return this; }
        public IMessageMetadata GetResponseMetadata() { return this; }
        public string getReplyTo() { return ReplyTo; }
        public ISenderProvidedRequestData getSenderProvidedRequestData() { return this; }
        public ISenderProvidedResponseData getSenderProvidedResponseData() { return this; }
        public AttachmentContentList getAttachmentContentList() { return Files; }
        public FtpAttachment[] getFTPAttachments() { return FtpFiles; }

        internal void Save(string file)
        {
            new XElement("Message",
                new XAttribute("MessageId", MessageId),
                ReplyTo == null ? null : new XAttribute("ReplyTo", ReplyTo),
                SignedBy == null ? null : new XAttribute("SignedBy", SignedBy),
                TestMessage ? new XAttribute("TestMessage", true) : null,
                Content == null ? null : new XElement("Content", XElement.Parse(Content.OuterXml)),
                Rejected == null ? null : new XElement("Rejected", new XAttribute("Code", Rejected.rejectCode), Rejected.reason),
                Files?.getAttachmentContent().Select(f => new XElement("File", new XAttribute("Name", f.getFileName()), Convert.ToBase64String(f.getData()))),
                FtpFiles?.Select(f => new XElement("FtpFile", new XAttribute("Path", f.getPath()), new XAttribute("User", f.getUser()), new XAttribute("Password", f.getPassword()))))
                .Save(file);
        }

        internal static Message Load(string file)
        {
            XElement message = XElement.Load(file);
            XElement content = message.Element("Content")?.Elements().FirstOrDefault();
            XElement rejected = message.Element("Rejected");
            XmlDocument document = new XmlDocument();
            if (content != null)
                document.LoadXml(content.ToString(SaveOptions.DisableFormatting));
            return new Message
            {
                MessageId = (string)message.Attribute("MessageId"),
                Id = Path.GetFileNameWithoutExtension(file),
                ReplyTo = (string)message.Attribute("ReplyTo"),
                SignedBy = (string)message.Attribute("SignedBy"),
                TestMessage = (bool?)message.Attribute("TestMessage") == true,
                Content = document.DocumentElement,
                Rejected = rejected == null ? null : new RequestRejected
                {
                    rejectCode = (RejectCode)Enum.Parse(typeof(RejectCode), (string)rejected.Attribute("Code")),
                    reason = rejected.Value
                },
                Files = new AttachmentContentList(message.Elements("File")
                    .Select(f => new AttachmentContent((string)f.Attribute("Name"), Convert.FromBase64String(f.Value))).ToArray()),
                FtpFiles = message.Elements("FtpFile")
                    .Select(f => new FtpAttachment((string)f.Attribute("Path"), (string)f.Attribute("User"), (string)f.Attribute("Password"))).ToArray()
            };
        }
    }

    public class RequestRejected
    {
        public RejectCode rejectCode;
        public string reason;

        public void SetRejectCode(RejectCode code) { rejectCode = code; }
        public void SetReason(string text) { reason = text; }
    }

    public class Void
    {
    }

    public class AttachmentContentList
    {
        private readonly AttachmentContent[] files;

        public AttachmentContentList(AttachmentContent[] files) { this.files = files; }

        public AttachmentContent[] getAttachmentContent() { return files; }
    }

    public class AttachmentContent
    {
        private readonly string fileName;
        private readonly byte[] data;

        public AttachmentContent(string fileName, byte[] data) { this.fileName = fileName; this.data = data; }

        public string getFileName() { return fileName; }
        public byte[] getData() { return data; }
    }

    public class FtpAttachment
    {
        private readonly string path, user, password;

        public FtpAttachment(string path, string user, string password) { this.path = path; this.user = user; this.password = password; }

        public string getPath() { return path; }
        public string getUser() { return user; }
        public string getPassword() { return password; }
    }

    public class MessageTypeSelector : IMessageTypeSelector
    {
        internal string MessageType, NamespaceURI;

        public void SetMessageType(string messageType) { MessageType = messageType; }
        public void SetNamespaceURI(string namespaceUri) { NamespaceURI = namespaceUri; }
        // The store signs nothing and checks no signature: who asks, and when, is not kept.
        public void SetSignedBy(string signedBy) { }
        public void SetTimestamp(DateTime timestamp) { }
        public string GetMessageType() { return MessageType; }
    }

    public class AckTargetMessage : IAckTargetMessage
    {
        internal string MessageId;

        // The store removes an acknowledged message whatever the result of its processing.
        public void setPositiveProcessingResult(bool accepted) { }
        public void SetSignedBy(string signedBy) { }
        public void SetMessageId(string messageId) { MessageId = messageId; }
    }
}
