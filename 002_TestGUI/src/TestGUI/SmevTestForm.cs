/*
 * Windows Forms test screen for a message exchange client, with four tabs: fetching a request,
 * sending a request, fetching a response, and sending a response or a rejection, plus two
 * acknowledgement buttons. Every click handler builds a new SmevClient from the text of
 * versionComboBox, creates a web client from it, fills a message object from that tab's boxes,
 * calls one exchange operation and shows the result in a rich text box or a message box. Each call
 * gets a new, empty ds:Signature element in the XML digital signature namespace as its signature
 * argument, and each handler disposes its wrapper in a finally block. GetResponse writes the
 * received message ID into GA_MessageIDtextBox for that tab's Ack button, while on the GetRequest
 * tab the ID has to be typed in by hand.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace SmevTestGui
{
    /// <summary>
    /// Every field except components is a control created in InitializeComponent; no other state is
    /// shared between the click handlers.
    /// </summary>
    public class SmevTestForm: Form
    {
        /// <summary>
        /// Never assigned in this class, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button GR_DObutton;
        private TextBox GR_RootElementtextBox;
        private Label label1;
        private Label label2;
        private TextBox GR_NamespacetextBox;
        private Label label3;
        private ComboBox GR_SignedBycomboBox;
        private Button GR_ACKbutton;
        private Label label4;
        private TextBox GR_MessageIDtextBox;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ComboBox SR_SignedBycomboBox;
        private Button SR_button;
        private Label label8;
        private Label label5;
        private RichTextBox SR_XMLrichTextBox;
        private Label label6;
        private RichTextBox SR_INFOrichTextBox;
        private TabPage GetResponse;
        private ComboBox GA_SignedBycomboBox;
        private TextBox GA_MessageIDtextBox;
        private TextBox GA_RoottextBox;
        private Label label7;
        private Label label9;
        private Button GA_Ackbutton;
        private Button GA_Sendbutton;
        private Label label10;
        private TextBox GA_NamespacetextBox;
        private Label label11;
        private Label label12;
        private RichTextBox GA_MessagerichTextBox;
        private TabPage tabPage3;
        private Button SA_Sendbutton;
        private Label label13;
        private RichTextBox SA_XMLrichTextBox;
        private ComboBox SA_SignedBycomboBox;
        private Label label14;
        private Label label15;
        private TextBox SA_Replytotextbox;
        private Label label16;
        private RichTextBox GR_MessageContentrichTextBox;
        private CheckBox SR_TMcheckBox;
        private Button SAR_button;
        private Label label17;
        /// <summary>
        /// Its text goes to every SmevClient constructor, so a change applies to the next click on
        /// any tab. The list offers 3.1.1, 3.1.2 and 3.1.3, but the default drop-down style also
        /// accepts typed text.
        /// </summary>
        private ComboBox versionComboBox;

        public SmevTestForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fetches one pending request and writes its status, message ID, ReplyTo, message type,
        /// attachment list and primary content XML into GR_MessageContentrichTextBox. Inline and
        /// FTP attachments are each offered for saving through a Yes/No prompt and then a folder
        /// picker.
        /// </summary>
        private void GR_DObutton_Click(Object sender, EventArgs e)    //Кнопка Отправить запрос
        {
            VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
			
            try
            {

                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.IMessageTypeSelector request = clientWrapper.CreateMessageTypeSelector();                
                // A blank root element or namespace box reaches the selector as null, not as an
                // empty string, unlike the GetResponse tab.
                request.SetMessageType(GR_RootElementtextBox.Text == "" ? null : GR_RootElementtextBox.Text);
                request.SetNamespaceURI(GR_NamespacetextBox.Text == "" ? null : GR_NamespacetextBox.Text);
                request.SetSignedBy(GR_SignedBycomboBox.Text);
                request.SetTimestamp(DateTime.Now);
                
                // The namespace manager registers the ds prefix only so that LookupNamespace can
                // supply the signature namespace URI to CreateElement; the document itself stays
                // empty.
                XmlDocument userSignedXMLDoc = new System.Xml.XmlDocument();                
                XmlNamespaceManager nsman = new XmlNamespaceManager(userSignedXMLDoc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
                VCLib.Smev.Interfaces.IGetRequestResponseRequestMessage response = wsClient.GetRequestResponse(
                    request,
                    userSignedXMLDoc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds"))
                );


                if (response != null)
                {
                    // Cleared first because every later line appends to Text.
                    GR_MessageContentrichTextBox.Text = "";
                    GR_MessageContentrichTextBox.Text += "Status: " + response.getRequest().GetResponseMetadata().GetStatus() + "\n";
                    GR_MessageContentrichTextBox.Text += "MessageId: " + response.getRequest().GetResponseMetadata().getMessageId() + "\n";
                    GR_MessageContentrichTextBox.Text += "ReplyTo: " + response.getRequest().getReplyTo() + "\n";
                    GR_MessageContentrichTextBox.Text += "MessageType: " + response.getRequest().GetResponseMetadata().getMessageType() + "\n";
                    // Runs only when the list exists and has at least one entry. Sizes are shown
                    // in kilobytes rounded to two places, e.g. 1536 bytes gives 1536 / 1024 = 1.5
                    // Kb. Join puts the tab only before the first entry.
                    if (response.getAttachmentContentList() != null && response.getAttachmentContentList().getAttachmentContent().Length > 0)
                    {
                        GR_MessageContentrichTextBox.Text += "Attached files: \n";
                        GR_MessageContentrichTextBox.Text += "\t" + string.Join("\n", response.getAttachmentContentList().getAttachmentContent().Select(f => $"FileName: {f.getFileName()}  Size:{Math.Round(f.getData().Length/(decimal)1024, 2)} Kb")) + "\n";
                        if (MessageBox.Show("В пакете присутствует вложение. Сохранить на диск?", "Прикрепленные файлы", MessageBoxButtons.YesNo) == DialogResult.Yes)                        
                        {
                            FolderBrowserDialog dialogBrowser = new FolderBrowserDialog();
                            if (dialogBrowser.ShowDialog() == DialogResult.OK)                            
                            {
                                foreach (var file in response.getAttachmentContentList().getAttachmentContent())                                
                                {
                                    string nameFile = file.getFileName();
                                    //ПРОПИСЫВАЕМ zip, ЕСЛИ ЭТО "PK"
                                    if (file.getData()[0] == 80 && file.getData()[1] == 75 && String.Compare(Path.GetExtension(file.getFileName()), "zip", StringComparison.InvariantCultureIgnoreCase) != 0)
                                    {
                                        // The bytes 80 and 75 are the ASCII letters P and K, so
                                        // matching data is given a .zip extension, e.g. report.dat
                                        // becomes report.zip.
                                        nameFile = Path.GetFileNameWithoutExtension(nameFile) + ".zip";
                                    }
                                    // The message type and a yyyyMMdd_HHmmss stamp go in front of
                                    // the name. A blank root element box gives a null type, so the
                                    // name then starts with an underscore. Two attachments with
                                    // the same name saved in the same second overwrite each other,
                                    // because WriteAllBytes replaces an existing file.
                                    string fileName = $"{request.GetMessageType()}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}_{nameFile}";
                                    // If CombineWithinFolder throws, the outer catch handles it
                                    // and any remaining attachments in the loop are not saved.
                                    File.WriteAllBytes(CombineWithinFolder(dialogBrowser.SelectedPath, fileName), file.getData());
                                }
                            }
                        }                        
                    }
					//Downloading attached files from the FTP server of the response package
                    if (response.getRequest().getFTPAttachments() != null && response.getRequest().getFTPAttachments().Length > 0)
                    {
                        GR_MessageContentrichTextBox.Text += "Ftp attached files: \n";
                        // Each entry carries its own \n and Join adds another, so the listed paths
                        // end up separated by blank lines.
                        GR_MessageContentrichTextBox.Text += "\t" + string.Join("\n", response.getRequest().getFTPAttachments().Select(f => $"FileName: {f.getPath()}\n")) + "\n";
                        if (MessageBox.Show("В пакете присутствует вложение c FTP ресурса. Сохранить на диск?", "Прикрепленные файлы", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            FolderBrowserDialog dialogBrowser = new FolderBrowserDialog();
                            if (dialogBrowser.ShowDialog() == DialogResult.OK)
                            {
                                foreach (var file in response.getRequest().getFTPAttachments())
                                {                                    
                                    // The try block is per file, so a failed download shows its
                                    // message and the loop moves on to the next file.
                                    try
                                    {
                                        WebClient client = new WebClient();
                                        // The address is built from the attachment's user name,
                                        // password and path and the FtpAddress application
                                        // setting. The local target keeps the server path under
                                        // the chosen folder.
                                        client.DownloadFile($"ftp://{file.getUser()}:{file.getPassword()}@{ConfigurationManager.AppSettings["FtpAddress"]}/{file.getPath()}", CombineWithinFolder(dialogBrowser.SelectedPath, file.getPath()));
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }                        
                    }

                    // If the request data or its primary content is missing, the box ends with an
                    // "XML:" line and nothing after it.
                    GR_MessageContentrichTextBox.Text += "XML:\n" + response.getRequest()?.getSenderProvidedRequestData()?.getMessagePrimaryContent()?.OuterXml;
                }
                else
                {
                    MessageBox.Show("Пусто", "=(");
                }
            }
            catch (Exception ex)
            {
                // Any exception from client creation, the call, the prompts or writing a file ends
                // up here, and only its message is shown.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after success, after a null response and after an exception, so each click
                // releases the wrapper it created.
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Resolves relativePath under baseFolder and throws IOException when the result falls
        /// outside that folder. GetFullPath collapses .. segments before the check, e.g. base
        /// C:\out with ..\x.txt resolves to C:\x.txt, which does not start with C:\out\ and is
        /// rejected.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string relativePath)
        {
            string basePath = Path.GetFullPath(baseFolder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            // The trailing separator stops a sibling folder from passing the check, e.g.
            // C:\out2\a.txt does not start with C:\out\ even though it starts with C:\out.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // The comparison ignores case. An absolute relativePath makes Path.Combine drop the
            // base, and the check then rejects it unless it points inside the folder.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Путь выходит за пределы выбранной папки: " + relativePath);
            return fullPath;
        }

        /// <summary>
        /// Runs once when the form loads: Initialize is called before Configure, and neither result
        /// is checked.
        /// </summary>
        private void SmevTestForm_Load(Object sender, EventArgs e)
        {
            Slots.SlotHolder032.Initialize();
            Slots.SlotHolder032.Configure();
        }

        /// <summary>
        /// Sends a positive acknowledgement for the ID typed in GR_MessageIDtextBox, using the
        /// SignedBy value from the GetRequest tab. That box is never filled automatically, so the
        /// ID must be copied from the MessageId line of the content box.
        /// </summary>
        private void GR_ACKbutton_Click(Object sender, EventArgs e)   //Кнопка Отправить запрос Подтвердить получение ACK
        { 
                    VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
			
            try
            {

                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.IAckTargetMessage msgID = clientWrapper.CreateAckTargetMessage();

                // Always true; this form offers no way to send a negative result.
                msgID.setPositiveProcessingResult(true);
                msgID.SetSignedBy(GR_SignedBycomboBox.Text);
                msgID.SetMessageId(GR_MessageIDtextBox.Text);

                XmlDocument userSignedXMLDoc = new System.Xml.XmlDocument();
                XmlNamespaceManager nsman = new XmlNamespaceManager(userSignedXMLDoc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

                wsClient.SendAck(
                    msgID,
                    userSignedXMLDoc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds"))
                );

                {
                    // Shown whenever SendAck returns without throwing; any return value is
                    // ignored.
                    MessageBox.Show("Ок", "AckRequest");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Sends the XML typed in SR_XMLrichTextBox as the primary content of a new request.
        /// LoadXml throws on empty or malformed text, and the catch below shows that as a message
        /// box.
        /// </summary>
        private void SR_button_Click(Object sender, EventArgs e)   //Кнопка Отправить запрос SendRequest
        {
            VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
            XmlElement error = null;
            try
            {
                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                string xml = SR_XMLrichTextBox.Text;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                VCLib.Smev.Interfaces.ISenderProvidedRequestData msg = clientWrapper.CreateSenderProvidedRequestData();
                msg.setSenderProvidedRequestDataSignedBy(SR_SignedBycomboBox.Text);
                // The same time-based string is used as the message ID and is later shown on the
                // Timestamp line of the info box.
                string timestamp = VCLib.Smev.Utility.GenerateTimeBasedGuid(DateTime.Now).ToString();
                msg.SetMessageID(timestamp);
                msg.setMessagePrimaryContent(doc.DocumentElement);
                // The checkbox starts checked, so requests are marked as test messages unless the
                // user clears it.
                if (SR_TMcheckBox.Checked)
                {
                    msg.setTestMessage(clientWrapper.CreateVoid());
                }

                // Unlike the GetRequest tab, the signature element is created in the same document
                // that holds the content.
                XmlNamespaceManager nsman = new XmlNamespaceManager(doc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

                VCLib.Smev.Interfaces.IMessageMetadata res = wsClient.SendRequest(
                    msg,
                    null,
                    doc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds")),
                    null,
                    out error
                );
                // Non-null metadata fills the info box with four lines; a null result replaces the
                // box's text with a single notice line.
                if (res != null)
                {
                    SR_INFOrichTextBox.Text = "";
                    SR_INFOrichTextBox.Text += "Timestamp = " + timestamp + "\n";
                    SR_INFOrichTextBox.Text += "MessageID = " + res.getMessageId() + "\n";
                    SR_INFOrichTextBox.Text += "ID = " + res.getId() + "\n";
                    SR_INFOrichTextBox.Text += "Status = " + res.GetStatus() + "\n";
                }
                else
                {
                    SR_INFOrichTextBox.Text = "";
                    SR_INFOrichTextBox.Text += "Вернулся Null";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Fetches one pending response. Unlike the GetRequest tab, blank root element or namespace
        /// boxes are passed as empty strings. The display prefers primary content XML, then a
        /// reject code with its reason, and otherwise shows a message box with the response
        /// metadata.
        /// </summary>
        private void GA_Sendbutton_Click(Object sender, EventArgs e)   //Кнопка Отправить запрос Получить сообщение GetResponse
        { 
                    VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
			
            try
            {

                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.IMessageTypeSelector request = clientWrapper.CreateMessageTypeSelector();
                request.SetMessageType(GA_RoottextBox.Text);
                request.SetNamespaceURI(GA_NamespacetextBox.Text);
                request.SetSignedBy(GA_SignedBycomboBox.Text);
                request.SetTimestamp(DateTime.Now);

                XmlDocument userSignedXMLDoc = new System.Xml.XmlDocument();
                XmlNamespaceManager nsman = new XmlNamespaceManager(userSignedXMLDoc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
                VCLib.Smev.Interfaces.IGetResponseResponseResponseMessage response = wsClient.GetResponseResponse(
                    request,
                    userSignedXMLDoc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds"))
                );

                if (response != null)
                {
                    GA_MessagerichTextBox.Text = "";
                    // OuterXml is null when the response, its sender data or its primary content
                    // is missing, which selects the fallback branches.
                    string result = response.getResponse()?.getSenderProvidedResponseData()?.getMessagePrimaryContent()?.OuterXml;
                    if (result != null)
                    {
                        GA_MessagerichTextBox.Text += "XML:\n" + result;
                    }
                    else
                    {
                        var rejectCode = response.getResponse()?.getSenderProvidedResponseData()?.getRequestRejected()?.rejectCode;
                        if (rejectCode != null)
                        {
                            // Plain member access is fine here because a non-null rejectCode means
                            // every link in the chain was non-null.
                            GA_MessagerichTextBox.Text += $"{rejectCode}: {response.getResponse().getSenderProvidedResponseData().getRequestRejected().reason}";
                        }
                        else
                        {
                            // The message ID, type and status are joined with no separators
                            // between them.
                            MessageBox.Show("Неудалось сформировать XML по ответу СМЭВ для " + response.getResponse()?.GetResponseMetadata()?.getMessageId() + response.getResponse()?.GetResponseMetadata()?.getMessageType() + response.getResponse()?.GetResponseMetadata()?.GetStatus());
                        }
                    }
                    
                    // Runs in all three branches. A null ID gives the TextBox an empty Text, which
                    // clears the ID the Ack button would use.
                    GA_MessageIDtextBox.Text = response.getResponse()?.GetResponseMetadata()?.getMessageId();
                }
                else
                {
                    MessageBox.Show("Пусто", "=(");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Acknowledges the ID in GA_MessageIDtextBox using the GetResponse tab's SignedBy value.
        /// That box is filled by the GetResponse button, so the usual order is GetResponse first
        /// and then Ack.
        /// </summary>
        private void GA_Ackbutton_Click(Object sender, EventArgs e)   //Кнопка Отправить запрос Подтвердить получение GetResponseAck
        {
                            VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
			
            try
            {

                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.IAckTargetMessage msgResponse = clientWrapper.CreateAckTargetMessage();

                msgResponse.setPositiveProcessingResult(true);
                msgResponse.SetSignedBy(GA_SignedBycomboBox.Text);
                msgResponse.SetMessageId(GA_MessageIDtextBox.Text);

                XmlDocument userSignedXMLDoc = new System.Xml.XmlDocument();
                XmlNamespaceManager nsman = new XmlNamespaceManager(userSignedXMLDoc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

                wsClient.SendAck(
                    msgResponse,
                    userSignedXMLDoc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds"))
                );
                {
                    MessageBox.Show("Ок", "AckRequest");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Sends a response whose primary content is parsed from SA_XMLrichTextBox. It gets a new
        /// time-based message ID and the ReplyTo value typed on the tab. Malformed XML is reported
        /// by the catch before anything is sent.
        /// </summary>
        private void SA_Sendbutton_Click(Object sender, EventArgs e) //Кнопка Отправить запрос SendResponse
        {             
            VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
            XmlElement error = null;            
            try
            {
                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.ISenderProvidedResponseData msg = clientWrapper.CreateSenderProvidedResponseData();

                msg.setSenderProvidedResponseDataSignedBy(SA_SignedBycomboBox.Text);
                msg.SetMessageID(VCLib.Smev.Utility.GenerateTimeBasedGuid(DateTime.Now).ToString());
                // Taken as typed; it is not copied from the ReplyTo line shown on the GetRequest
                // tab.
                msg.SetReplyTo(SA_Replytotextbox.Text);

                XmlDocument doc = new XmlDocument();                
                doc.LoadXml(SA_XMLrichTextBox.Text);
                msg.setMessagePrimaryContent(doc.DocumentElement);

                XmlNamespaceManager nsman = new XmlNamespaceManager(doc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

                VCLib.Smev.Interfaces.ISendResponseResponseMessage res = wsClient.SendResponse(
                    msg,
                    null,
                    doc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds")),
                    out error
                );
                if (res != null)
                {                    
                    MessageBox.Show("Ок", "SendResponse");
                }
                else
                {
                    MessageBox.Show("Пусто", "=(");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Sends a rejection that shares the SignedBy and ReplyTo boxes with SendResponse but
        /// ignores the XML box. The reject code is always NO_DATA and the reason is always the
        /// fixed text below.
        /// </summary>
        private void SAR_button_Click(Object sender, EventArgs e)   //Кнопка Отправить запрос SendReject
        { 
                    VCLib.Smev.SmevClient clientWrapper = new VCLib.Smev.SmevClient(versionComboBox.Text);
			XmlElement error = null;
			
            try
            {

                VCLib.Smev.Interfaces.ISMEVMessageExchangePortTypeClient wsClient = clientWrapper.CreateClient();
                VCLib.Smev.Interfaces.ISenderProvidedResponseData msg = clientWrapper.CreateSenderProvidedResponseData();
                msg.setSenderProvidedResponseDataSignedBy(SA_SignedBycomboBox.Text);
                msg.SetMessageID(VCLib.Smev.Utility.GenerateTimeBasedGuid(DateTime.Now).ToString());
                msg.SetReplyTo(SA_Replytotextbox.Text);

                // Must come before the two getRequestRejected calls, because those calls set
                // fields on the object attached here.
                msg.setRequestRejected(clientWrapper.CreateRequestRejected());
                msg.getRequestRejected().SetRejectCode(VCLib.Smev.Interfaces.RejectCode.NO_DATA);
                msg.getRequestRejected().SetReason("Сведения не найдены");


                XmlDocument userSignedXMLDoc = new System.Xml.XmlDocument();
                // The document has no root yet, so DocumentElement is null and the response
                // carries only the rejection and no primary content.
                msg.setMessagePrimaryContent(userSignedXMLDoc.DocumentElement);
                XmlNamespaceManager nsman = new XmlNamespaceManager(userSignedXMLDoc.NameTable);
                nsman.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

                VCLib.Smev.Interfaces.ISendResponseResponseMessage res = wsClient.SendResponse(
                    msg,
                    null,
                    userSignedXMLDoc.CreateElement("ds", "Signature", nsman.LookupNamespace("ds")),
                    out error
                );
                if (res != null)
                {
                    MessageBox.Show("Ок", "SendResponse");
                }
                else
                {
                    MessageBox.Show("Пусто", "=(");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (clientWrapper != null)
                    clientWrapper.Dispose();
            }
        }

        /// <summary>
        /// Disposes the components container only when called from Dispose(), not from a finalizer;
        /// base.Dispose then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets the defaults (version 3.1.1, a SignedBy value for each tab,
        /// TestMessage checked, sample root element and namespace values) and wires the click
        /// handlers and Load. SendRequest is added as the first tab, so it is the one shown on
        /// start. Layout is suspended while controls are added and resumed at the end, and the
        /// window has a fixed size with no maximize box.
        /// </summary>
        private void InitializeComponent()
        {
            this.GR_DObutton = new System.Windows.Forms.Button();
            this.GR_RootElementtextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.GR_NamespacetextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.GR_SignedBycomboBox = new System.Windows.Forms.ComboBox();
            this.GR_ACKbutton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.GR_MessageIDtextBox = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SR_TMcheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SR_INFOrichTextBox = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SR_XMLrichTextBox = new System.Windows.Forms.RichTextBox();
            this.SR_SignedBycomboBox = new System.Windows.Forms.ComboBox();
            this.SR_button = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.GR_MessageContentrichTextBox = new System.Windows.Forms.RichTextBox();
            this.GetResponse = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.GA_MessagerichTextBox = new System.Windows.Forms.RichTextBox();
            this.GA_SignedBycomboBox = new System.Windows.Forms.ComboBox();
            this.GA_MessageIDtextBox = new System.Windows.Forms.TextBox();
            this.GA_RoottextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.GA_Ackbutton = new System.Windows.Forms.Button();
            this.GA_Sendbutton = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.GA_NamespacetextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.SAR_button = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.SA_Replytotextbox = new System.Windows.Forms.TextBox();
            this.SA_SignedBycomboBox = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.SA_XMLrichTextBox = new System.Windows.Forms.RichTextBox();
            this.SA_Sendbutton = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.versionComboBox = new System.Windows.Forms.ComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.GetResponse.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();

            this.GR_DObutton.Location = new System.Drawing.Point(6, 129);
            this.GR_DObutton.Name = "GR_DObutton";
            this.GR_DObutton.Size = new System.Drawing.Size(75, 23);
            this.GR_DObutton.TabIndex = 0;
            this.GR_DObutton.Text = "GetRequest";
            this.GR_DObutton.UseVisualStyleBackColor = true;
            this.GR_DObutton.Click += new System.EventHandler(this.GR_DObutton_Click);

            this.GR_RootElementtextBox.Location = new System.Drawing.Point(133, 9);
            this.GR_RootElementtextBox.Name = "GR_RootElementtextBox";
            this.GR_RootElementtextBox.Size = new System.Drawing.Size(366, 20);
            this.GR_RootElementtextBox.TabIndex = 1;
            this.GR_RootElementtextBox.Text = "InputData";

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "RootElementLocalName";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "NamespaceURI";

            this.GR_NamespacetextBox.Location = new System.Drawing.Point(133, 46);
            this.GR_NamespacetextBox.Name = "GR_NamespacetextBox";
            this.GR_NamespacetextBox.Size = new System.Drawing.Size(366, 20);
            this.GR_NamespacetextBox.TabIndex = 4;
            this.GR_NamespacetextBox.Text = "http://ffoms.ru/GetInsuredRenderedMedicalServices/1.0.0";

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "SignedBy";

            this.GR_SignedBycomboBox.FormattingEnabled = true;
            this.GR_SignedBycomboBox.Items.AddRange(new object[] {
            "SIGNED_BY_PROVIDER",
            "SIGNED_BY_CONSUMER",
            "SIGNED_BY_CALLER"});
            this.GR_SignedBycomboBox.Location = new System.Drawing.Point(133, 85);
            this.GR_SignedBycomboBox.Name = "GR_SignedBycomboBox";
            this.GR_SignedBycomboBox.Size = new System.Drawing.Size(366, 21);
            this.GR_SignedBycomboBox.TabIndex = 6;
            this.GR_SignedBycomboBox.Text = "SIGNED_BY_PROVIDER";

            this.GR_ACKbutton.Location = new System.Drawing.Point(6, 205);
            this.GR_ACKbutton.Name = "GR_ACKbutton";
            this.GR_ACKbutton.Size = new System.Drawing.Size(75, 23);
            this.GR_ACKbutton.TabIndex = 7;
            this.GR_ACKbutton.Text = "Ack";
            this.GR_ACKbutton.UseVisualStyleBackColor = true;
            this.GR_ACKbutton.Click += new System.EventHandler(this.GR_ACKbutton_Click);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "MessageID";

            this.GR_MessageIDtextBox.Location = new System.Drawing.Point(126, 163);
            this.GR_MessageIDtextBox.Name = "GR_MessageIDtextBox";
            this.GR_MessageIDtextBox.Size = new System.Drawing.Size(366, 20);
            this.GR_MessageIDtextBox.TabIndex = 9;

            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.GetResponse);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(616, 492);
            this.tabControl1.TabIndex = 10;

            this.tabPage2.Controls.Add(this.SR_TMcheckBox);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.SR_INFOrichTextBox);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.SR_XMLrichTextBox);
            this.tabPage2.Controls.Add(this.SR_SignedBycomboBox);
            this.tabPage2.Controls.Add(this.SR_button);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(608, 466);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "SendRequest";
            this.tabPage2.UseVisualStyleBackColor = true;

            this.SR_TMcheckBox.AutoSize = true;
            this.SR_TMcheckBox.Checked = true;
            this.SR_TMcheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SR_TMcheckBox.Location = new System.Drawing.Point(141, 331);
            this.SR_TMcheckBox.Name = "SR_TMcheckBox";
            this.SR_TMcheckBox.Size = new System.Drawing.Size(90, 17);
            this.SR_TMcheckBox.TabIndex = 21;
            this.SR_TMcheckBox.Text = "TestMessage";
            this.SR_TMcheckBox.UseVisualStyleBackColor = true;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 360);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Info";

            this.SR_INFOrichTextBox.Location = new System.Drawing.Point(16, 376);
            this.SR_INFOrichTextBox.Name = "SR_INFOrichTextBox";
            this.SR_INFOrichTextBox.Size = new System.Drawing.Size(318, 84);
            this.SR_INFOrichTextBox.TabIndex = 19;
            this.SR_INFOrichTextBox.Text = "";

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "TextXML";

            this.SR_XMLrichTextBox.Location = new System.Drawing.Point(9, 30);
            this.SR_XMLrichTextBox.Name = "SR_XMLrichTextBox";
            this.SR_XMLrichTextBox.Size = new System.Drawing.Size(593, 253);
            this.SR_XMLrichTextBox.TabIndex = 17;
            this.SR_XMLrichTextBox.Text = "";

            this.SR_SignedBycomboBox.FormattingEnabled = true;
            this.SR_SignedBycomboBox.Items.AddRange(new object[] {
            "SIGNED_BY_PROVIDER",
            "SIGNED_BY_CONSUMER",
            "SIGNED_BY_CALLER"});
            this.SR_SignedBycomboBox.Location = new System.Drawing.Point(141, 289);
            this.SR_SignedBycomboBox.Name = "SR_SignedBycomboBox";
            this.SR_SignedBycomboBox.Size = new System.Drawing.Size(366, 21);
            this.SR_SignedBycomboBox.TabIndex = 16;
            this.SR_SignedBycomboBox.Text = "SIGNED_BY_CONSUMER";

            this.SR_button.Location = new System.Drawing.Point(21, 327);
            this.SR_button.Name = "SR_button";
            this.SR_button.Size = new System.Drawing.Size(88, 23);
            this.SR_button.TabIndex = 10;
            this.SR_button.Text = "SendRequest";
            this.SR_button.UseVisualStyleBackColor = true;
            this.SR_button.Click += new System.EventHandler(this.SR_button_Click);

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 294);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "SignedBy";

            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.GR_MessageContentrichTextBox);
            this.tabPage1.Controls.Add(this.GR_SignedBycomboBox);
            this.tabPage1.Controls.Add(this.GR_MessageIDtextBox);
            this.tabPage1.Controls.Add(this.GR_RootElementtextBox);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.GR_ACKbutton);
            this.tabPage1.Controls.Add(this.GR_DObutton);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.GR_NamespacetextBox);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(608, 466);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "GetRequest";
            this.tabPage1.UseVisualStyleBackColor = true;

            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 243);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(87, 13);
            this.label16.TabIndex = 23;
            this.label16.Text = "MessageContent";

            this.GR_MessageContentrichTextBox.Location = new System.Drawing.Point(6, 259);
            this.GR_MessageContentrichTextBox.Name = "GR_MessageContentrichTextBox";
            this.GR_MessageContentrichTextBox.Size = new System.Drawing.Size(525, 145);
            this.GR_MessageContentrichTextBox.TabIndex = 22;
            this.GR_MessageContentrichTextBox.Text = "";

            this.GetResponse.Controls.Add(this.label12);
            this.GetResponse.Controls.Add(this.GA_MessagerichTextBox);
            this.GetResponse.Controls.Add(this.GA_SignedBycomboBox);
            this.GetResponse.Controls.Add(this.GA_MessageIDtextBox);
            this.GetResponse.Controls.Add(this.GA_RoottextBox);
            this.GetResponse.Controls.Add(this.label7);
            this.GetResponse.Controls.Add(this.label9);
            this.GetResponse.Controls.Add(this.GA_Ackbutton);
            this.GetResponse.Controls.Add(this.GA_Sendbutton);
            this.GetResponse.Controls.Add(this.label10);
            this.GetResponse.Controls.Add(this.GA_NamespacetextBox);
            this.GetResponse.Controls.Add(this.label11);
            this.GetResponse.Location = new System.Drawing.Point(4, 22);
            this.GetResponse.Name = "GetResponse";
            this.GetResponse.Size = new System.Drawing.Size(608, 466);
            this.GetResponse.TabIndex = 2;
            this.GetResponse.Text = "GetResponse";
            this.GetResponse.UseVisualStyleBackColor = true;

            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(22, 262);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "MessageContent";

            this.GA_MessagerichTextBox.Location = new System.Drawing.Point(25, 278);
            this.GA_MessagerichTextBox.Name = "GA_MessagerichTextBox";
            this.GA_MessagerichTextBox.Size = new System.Drawing.Size(525, 145);
            this.GA_MessagerichTextBox.TabIndex = 20;
            this.GA_MessagerichTextBox.Text = "";

            this.GA_SignedBycomboBox.FormattingEnabled = true;
            this.GA_SignedBycomboBox.Items.AddRange(new object[] {
            "SIGNED_BY_PROVIDER",
            "SIGNED_BY_CONSUMER",
            "SIGNED_BY_CALLER"});
            this.GA_SignedBycomboBox.Location = new System.Drawing.Point(145, 93);
            this.GA_SignedBycomboBox.Name = "GA_SignedBycomboBox";
            this.GA_SignedBycomboBox.Size = new System.Drawing.Size(405, 21);
            this.GA_SignedBycomboBox.TabIndex = 16;
            this.GA_SignedBycomboBox.Text = "SIGNED_BY_CONSUMER";

            this.GA_MessageIDtextBox.Location = new System.Drawing.Point(145, 165);
            this.GA_MessageIDtextBox.Name = "GA_MessageIDtextBox";
            this.GA_MessageIDtextBox.Size = new System.Drawing.Size(405, 20);
            this.GA_MessageIDtextBox.TabIndex = 19;

            this.GA_RoottextBox.Location = new System.Drawing.Point(145, 17);
            this.GA_RoottextBox.Name = "GA_RoottextBox";
            this.GA_RoottextBox.Size = new System.Drawing.Size(405, 20);
            this.GA_RoottextBox.TabIndex = 11;
            this.GA_RoottextBox.Text = "OrderStatusEventResponse";

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 168);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "MessageID";

            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(122, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "RootElementLocalName";

            this.GA_Ackbutton.Location = new System.Drawing.Point(25, 201);
            this.GA_Ackbutton.Name = "GA_Ackbutton";
            this.GA_Ackbutton.Size = new System.Drawing.Size(75, 23);
            this.GA_Ackbutton.TabIndex = 17;
            this.GA_Ackbutton.Text = "Ack";
            this.GA_Ackbutton.UseVisualStyleBackColor = true;
            this.GA_Ackbutton.Click += new System.EventHandler(this.GA_Ackbutton_Click);

            this.GA_Sendbutton.Location = new System.Drawing.Point(25, 131);
            this.GA_Sendbutton.Name = "GA_Sendbutton";
            this.GA_Sendbutton.Size = new System.Drawing.Size(83, 23);
            this.GA_Sendbutton.TabIndex = 10;
            this.GA_Sendbutton.Text = "GetResponse";
            this.GA_Sendbutton.UseVisualStyleBackColor = true;
            this.GA_Sendbutton.Click += new System.EventHandler(this.GA_Sendbutton_Click);

            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "NamespaceURI";

            this.GA_NamespacetextBox.Location = new System.Drawing.Point(145, 54);
            this.GA_NamespacetextBox.Name = "GA_NamespacetextBox";
            this.GA_NamespacetextBox.Size = new System.Drawing.Size(405, 20);
            this.GA_NamespacetextBox.TabIndex = 14;
            this.GA_NamespacetextBox.Text = "http://egisz.rosminzdrav.ru/ExecutionMedicalInsurancePolicy/order/event/1.0.1";

            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 98);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "SignedBy";

            this.tabPage3.Controls.Add(this.SAR_button);
            this.tabPage3.Controls.Add(this.label15);
            this.tabPage3.Controls.Add(this.SA_Replytotextbox);
            this.tabPage3.Controls.Add(this.SA_SignedBycomboBox);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.SA_XMLrichTextBox);
            this.tabPage3.Controls.Add(this.SA_Sendbutton);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(608, 466);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "SendResponse";
            this.tabPage3.UseVisualStyleBackColor = true;

            this.SAR_button.Location = new System.Drawing.Point(17, 359);
            this.SAR_button.Name = "SAR_button";
            this.SAR_button.Size = new System.Drawing.Size(100, 23);
            this.SAR_button.TabIndex = 24;
            this.SAR_button.Text = "SendReject";
            this.SAR_button.UseVisualStyleBackColor = true;
            this.SAR_button.Click += new System.EventHandler(this.SAR_button_Click);

            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(21, 290);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(47, 13);
            this.label15.TabIndex = 23;
            this.label15.Text = "ReplyTo";

            this.SA_Replytotextbox.Location = new System.Drawing.Point(149, 290);
            this.SA_Replytotextbox.Name = "SA_Replytotextbox";
            this.SA_Replytotextbox.Size = new System.Drawing.Size(366, 20);
            this.SA_Replytotextbox.TabIndex = 22;

            this.SA_SignedBycomboBox.FormattingEnabled = true;
            this.SA_SignedBycomboBox.Items.AddRange(new object[] {
            "SIGNED_BY_PROVIDER",
            "SIGNED_BY_CONSUMER",
            "SIGNED_BY_CALLER"});
            this.SA_SignedBycomboBox.Location = new System.Drawing.Point(149, 253);
            this.SA_SignedBycomboBox.Name = "SA_SignedBycomboBox";
            this.SA_SignedBycomboBox.Size = new System.Drawing.Size(366, 21);
            this.SA_SignedBycomboBox.TabIndex = 21;
            this.SA_SignedBycomboBox.Text = "SIGNED_BY_PROVIDER";

            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(21, 258);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "SignedBy";

            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(14, 11);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 13);
            this.label13.TabIndex = 19;
            this.label13.Text = "TextXML";

            this.SA_XMLrichTextBox.Location = new System.Drawing.Point(17, 27);
            this.SA_XMLrichTextBox.Name = "SA_XMLrichTextBox";
            this.SA_XMLrichTextBox.Size = new System.Drawing.Size(578, 210);
            this.SA_XMLrichTextBox.TabIndex = 1;
            this.SA_XMLrichTextBox.Text = "";

            this.SA_Sendbutton.Location = new System.Drawing.Point(17, 321);
            this.SA_Sendbutton.Name = "SA_Sendbutton";
            this.SA_Sendbutton.Size = new System.Drawing.Size(100, 23);
            this.SA_Sendbutton.TabIndex = 0;
            this.SA_Sendbutton.Text = "SendResponse";
            this.SA_Sendbutton.UseVisualStyleBackColor = true;
            this.SA_Sendbutton.Click += new System.EventHandler(this.SA_Sendbutton_Click);

            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 13);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(132, 13);
            this.label17.TabIndex = 11;
            this.label17.Text = "Версия взаимодействия";

            this.versionComboBox.FormattingEnabled = true;
            this.versionComboBox.Items.AddRange(new object[] {
            "3.1.1",
            "3.1.2",
            "3.1.3"});
            this.versionComboBox.Location = new System.Drawing.Point(157, 10);
            this.versionComboBox.Name = "versionComboBox";
            this.versionComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.versionComboBox.Size = new System.Drawing.Size(159, 21);
            this.versionComboBox.TabIndex = 17;
            this.versionComboBox.Text = "3.1.1";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 539);
            this.Controls.Add(this.versionComboBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SmevTestForm";
            this.ShowIcon = false;
            this.Text = "TestGUI SMEV ";
            this.Load += new System.EventHandler(this.SmevTestForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.GetResponse.ResumeLayout(false);
            this.GetResponse.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
