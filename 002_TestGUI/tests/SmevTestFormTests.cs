/*
 * Tests drive SmevTestForm through its controls by name. Each test gets a new instance of this
 * class, which points SMEV_STORE at a fresh temp folder before creating the form and deletes that
 * folder on Dispose. Type and Text set and read a control's Text. Click brings up the button's
 * tab, clicks the button and returns the texts of the message boxes the click opened. Tests can
 * then check both the text boxes and the dialogs. The send tests take a message through the store
 * and end by checking that the acknowledgement left no file behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SmevTestGui;
using Xunit;

namespace TestGUI.Tests
{
    // The window as the program shows it, on a store of its own; message boxes are closed and kept.
    public class SmevTestFormTests : IDisposable
    {
        private const string RequestXml = "<InputData xmlns=\"http://ffoms.ru/GetInsuredRenderedMedicalServices/1.0.0\"><Snils>123</Snils></InputData>";
        private const string ResponseXml = "<OrderStatusEventResponse xmlns=\"http://egisz.rosminzdrav.ru/ExecutionMedicalInsurancePolicy/order/event/1.0.1\"><Status>OK</Status></OrderStatusEventResponse>";

        /// <summary>
        /// Each test gets its own folder, so messages left by one test never reach another.
        /// </summary>
        private readonly string store = Path.Combine(Path.GetTempPath(), "smev-test-" + Guid.NewGuid());
        private readonly SmevTestForm form;

        public SmevTestFormTests()
        {
            // This must come before the form is created, which is the only step here that could
            // set up the store. The test with the file written by hand expects requests/ to exist
            // right after this.
            Environment.SetEnvironmentVariable("SMEV_STORE", store);
            form = new SmevTestForm();
            form.Show();
        }

        public void Dispose()
        {
            // The form is disposed before its folder is deleted recursively.
            form.Dispose();
            Directory.Delete(store, true);
        }

        [Fact]
        public void SendRequest_GetRequest_Ack()
        {
            Type("SR_XMLrichTextBox", RequestXml);
            Assert.Empty(Click("SR_button"));
            // In the regex, ".+" stops at the line end, so only the id on the MessageID line is
            // captured.
            string messageId = Regex.Match(Text("SR_INFOrichTextBox"), "MessageID = (.+)").Groups[1].Value;
            Assert.Contains("Status = requestIsQueued", Text("SR_INFOrichTextBox"));

            Assert.Empty(Click("GR_DObutton"));
            // The store gives a request without a ReplyTo its own MessageId as ReplyTo, so the
            // form shows the id sent above.
            Assert.Contains("ReplyTo: " + messageId + "\n", Text("GR_MessageContentrichTextBox"));
            Assert.EndsWith("XML:\n" + RequestXml, Text("GR_MessageContentrichTextBox"));

            Type("GR_MessageIDtextBox", messageId);
            // Acknowledging moves nothing. It deletes the request's file from taken/, which leaves
            // every box empty.
            Assert.Equal(new[] { "Ок" }, Click("GR_ACKbutton"));
            Assert.Empty(Directory.GetFiles(store, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void SendResponse_GetResponse_Ack()
        {
            // The store refuses a response without a ReplyTo. Any non-empty value works, because
            // GetResponse matches only the root element and namespace.
            Type("SA_Replytotextbox", "request-1");
            Type("SA_XMLrichTextBox", ResponseXml);
            Assert.Equal(new[] { "Ок" }, Click("SA_Sendbutton"));

            Assert.Empty(Click("GA_Sendbutton"));
            Assert.Equal("XML:\n" + ResponseXml, Text("GA_MessagerichTextBox"));
            // The form is expected to fill in the id of the response it received. The
            // acknowledgement below relies on it.
            Assert.NotEmpty(Text("GA_MessageIDtextBox"));

            Assert.Equal(new[] { "Ок" }, Click("GA_Ackbutton"));
            Assert.Empty(Directory.GetFiles(store, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void SendReject_GetResponse_ShowsReject()
        {
            Type("SA_Replytotextbox", "request-1");
            Assert.Equal(new[] { "Ок" }, Click("SAR_button"));

            Assert.Empty(Click("GA_Sendbutton"));
            // A reject carries no XML, so the form is expected to show its code and reason
            // instead.
            Assert.Equal("NO_DATA: Сведения не найдены", Text("GA_MessagerichTextBox"));
        }

        [Fact]
        public void GetRequest_ListsAttachedAndFtpFiles()
        {
            // The message is written straight into requests/ in the store's XML format. It carries
            // one attached file and one FTP attachment, and both should be reported.
            File.WriteAllText(Path.Combine(store, "requests", "by-hand.xml"),
                "<Message MessageId=\"m1\"><Content>" + RequestXml + "</Content><File Name=\"scan.pdf\">UEsDBA==</File>" +
                "<FtpFile Path=\"in/order.xml\" User=\"u\" Password=\"p\" /></Message>");

            // The dialog about the attached file comes before the one about the FTP file. Click
            // closes both without choosing.
            Assert.Equal(new[] { "В пакете присутствует вложение. Сохранить на диск?", "В пакете присутствует вложение c FTP ресурса. Сохранить на диск?" },
                Click("GR_DObutton"));
            Assert.Contains("FileName: scan.pdf  Size:0", Text("GR_MessageContentrichTextBox"));
            Assert.Contains("FileName: in/order.xml", Text("GR_MessageContentrichTextBox"));
        }

        [Fact]
        public void Errors_ComeBackAsMessageBoxes()
        {
            // On an empty store the click shows only "Пусто".
            Assert.Equal(new[] { "Пусто" }, Click("GR_DObutton"));
            // Acknowledging with an empty MessageID box must show an error that names MessageID.
            Assert.Contains("MessageID", Click("GR_ACKbutton").Single());
            Type("SR_XMLrichTextBox", "<InputData>");
            // Malformed XML must show exactly one error box.
            Assert.Single(Click("SR_button"));
            Type("versionComboBox", "3.0.0");
            // An unknown version must show an error that names it.
            Assert.Contains("3.0.0", Click("GR_DObutton").Single());
        }

        [Fact]
        public void CombineWithinFolder_RefusesPathOutsideFolder()
        {
            MethodInfo combine = typeof(SmevTestForm).GetMethod("CombineWithinFolder", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(Path.Combine(store, "a.xml"), combine.Invoke(null, new object[] { store, "a.xml" }));
            // Invoke wraps the method's exception in a TargetInvocationException. The IOException
            // for "../a.xml" is therefore checked as its inner exception.
            var refused = Assert.Throws<TargetInvocationException>(() => combine.Invoke(null, new object[] { store, "../a.xml" }));
            Assert.IsType<IOException>(refused.InnerException);
        }

        private Control Find(string name)
        {
            // The search runs through all nested controls. Single fails unless exactly one control
            // has the name.
            return form.Controls.Find(name, true).Single();
        }

        private void Type(string name, string text)
        {
            Find(name).Text = text;
        }

        private string Text(string name)
        {
            return Find(name).Text;
        }

        // Clicks the button on its tab and returns the texts of the message boxes that the click showed.
        private List<string> Click(string name)
        {
            // The WinForms Timer ticks on the UI thread. A message box's modal loop keeps
            // processing those ticks, so the timer can read and close boxes while PerformClick is
            // still blocked in the click handler.
            var shown = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList copies the open forms first, because closing a box changes
                // Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    // Reading the private field msgbox_text ties this to message boxes that are
                    // managed forms with that field.
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            // PerformClick does nothing for a button that cannot be selected. A button on a tab
            // that is not shown is not visible, so its tab is selected first.
            Button button = (Button)Find(name);
            ((TabControl)Find("tabControl1")).SelectedTab = (TabPage)button.Parent;
            timer.Start();
            button.PerformClick();
            // The timer is disposed once the click returns, so its ticks cannot close boxes of a
            // later click.
            timer.Dispose();
            return shown;
        }
    }
}
