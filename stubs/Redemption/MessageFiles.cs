// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: RDOMail.Import and RDOMail.SaveAs, handed on to NuGet
// packages: MimeKit reads .eml (RFC 822) files, MsgReader reads Outlook .msg files, MsgKit writes them.
// Import sets the properties it reads from the file and replaces the item's recipients and attachments;
// properties the code set before (Sent, UnRead...) stay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MimeKit;

namespace Redemption
{
    /// <summary>
    /// Reads an .eml file through MimeKit or an Outlook .msg file through MsgReader, and writes a
    /// fixed set of fields onto the RDOMail and its ItemData. Each import clears and rebuilds the
    /// recipient and attachment lists, and fills the To, CC and BCC text from the same recipients.
    /// SaveMsg goes the other way through MsgKit: it writes the stored recipients of each type, or
    /// parses the To, CC or BCC text when the item has none of that type. It also copies the
    /// attachment bytes into streams, which stay open until the file is written.
    /// </summary>
    internal static class MessageFiles
    {
        private const string PR_ATTACH_CONTENT_ID = "0x3712001F";
        private const string PR_ATTACHMENT_CONTACTPHOTO = "0x7FFF000B";

        // ------------------------------------------------------------------ .eml (MimeKit)

        internal static void ImportEml(RDOMail mail, string path)
        {
            MimeMessage message = MimeMessage.Load(path);
            ItemData data = mail.Data;

            mail.Subject = message.Subject ?? "";
            MailboxAddress from = message.From.Mailboxes.FirstOrDefault() ?? message.Sender;
            if (from != null)
            {
                mail.SenderName = string.IsNullOrEmpty(from.Name) ? from.Address : from.Name;
                mail.SenderEmailAddress = from.Address ?? "";
            }
            if (message.Sender != null && from != null && !string.Equals(message.Sender.Address, from.Address, StringComparison.OrdinalIgnoreCase))
                mail.SentOnBehalfOfName = string.IsNullOrEmpty(from.Name) ? from.Address : from.Name;

            data.Recipients.Clear();
            SetOrRemove(mail, "To", AddRecipients(data, message.To, 1));
            SetOrRemove(mail, "CC", AddRecipients(data, message.Cc, 2));
            SetOrRemove(mail, "BCC", AddRecipients(data, message.Bcc, 3));

            if (message.Date != DateTimeOffset.MinValue)
            {
                mail.SentOn = message.Date.LocalDateTime;
                mail.ReceivedTime = ReceivedDate(message) ?? message.Date.LocalDateTime;
            }

            string html = message.HtmlBody;
            string text = message.TextBody;
            if (text == null && html != null) text = HtmlToPlainText(html);
            mail.Body = text ?? "";
            if (html != null)
            {
                mail.HTMLBody = html;
                mail.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
            }
            else
            {
                mail.Data.Props.Set("HTMLBody", null);
                mail.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
            }

            int? importance = Importance(message);
            if (importance.HasValue) mail.Importance = importance.Value;
            string sensitivity = message.Headers[HeaderId.Sensitivity];
            if (!string.IsNullOrEmpty(sensitivity))
            {
                switch (sensitivity.Trim().ToLowerInvariant())
                {
                    case "personal": mail.Sensitivity = 1; break;
                    case "private": mail.Sensitivity = 2; break;
                    case "company-confidential": mail.Sensitivity = 3; break;
                    default: mail.Sensitivity = 0; break;
                }
            }
            string headers = HeaderText(message);
            if (headers.Length > 0) data.Fields.Set("0x007D001F", headers); // PR_TRANSPORT_MESSAGE_HEADERS

            data.Attachments.Clear();
            int position = 0;
            foreach (MimeEntity entity in message.BodyParts)
            {
                MimePart part = entity as MimePart;
                MessagePart attachedMessage = entity as MessagePart;
                if (part != null)
                {
                    if (part is TextPart && !part.IsAttachment && part.FileName == null) continue; // a body
                    byte[] bytes;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        if (part.Content != null) part.Content.DecodeTo(stream);
                        bytes = stream.ToArray();
                    }
                    string name = part.FileName;
                    if (string.IsNullOrEmpty(name)) name = NameFor(part, ++position);
                    AttachmentData attachment = new AttachmentData { FileName = name, DisplayName = name, Data = bytes, Position = -1 };
                    if (!string.IsNullOrEmpty(part.ContentId)) attachment.Fields.Set(PR_ATTACH_CONTENT_ID, part.ContentId);
                    data.Attachments.Add(attachment);
                }
                else if (attachedMessage != null && attachedMessage.Message != null)
                {
                    byte[] bytes;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        attachedMessage.Message.WriteTo(stream);
                        bytes = stream.ToArray();
                    }
                    string name = attachedMessage.ContentDisposition != null && !string.IsNullOrEmpty(attachedMessage.ContentDisposition.FileName)
                        ? attachedMessage.ContentDisposition.FileName
                        : SafeFileName(string.IsNullOrEmpty(attachedMessage.Message.Subject) ? "message" : attachedMessage.Message.Subject) + ".eml";
                    data.Attachments.Add(new AttachmentData { FileName = name, DisplayName = name, Data = bytes, Position = -1 });
                }
            }
        }

        private static void SetOrRemove(RDOMail mail, string property, string text)
        {
            mail.Data.Props.Set(property, string.IsNullOrEmpty(text) ? null : text);
        }

        private static string AddRecipients(ItemData data, InternetAddressList list, int type)
        {
            List<string> names = new List<string>();
            foreach (MailboxAddress mailbox in list.Mailboxes)
            {
                string name = string.IsNullOrEmpty(mailbox.Name) ? mailbox.Address : mailbox.Name;
                data.Recipients.Add(new RecipientData { Name = name, Address = mailbox.Address ?? "", AddressType = "SMTP", Type = type, Resolved = true });
                names.Add(name);
            }
            return string.Join("; ", names);
        }

        private static DateTime? ReceivedDate(MimeMessage message)
        {
            foreach (Header header in message.Headers)
            {
                if (header.Id != HeaderId.Received) continue;
                int semicolon = header.Value.LastIndexOf(';');
                DateTimeOffset date;
                if (semicolon >= 0 && MimeKit.Utils.DateUtils.TryParse(header.Value.Substring(semicolon + 1).Trim(), out date))
                    return date.LocalDateTime; // the first Received header is the last hop: when it arrived
            }
            return null;
        }

        private static int? Importance(MimeMessage message)
        {
            if (message.Headers.Contains(HeaderId.Importance))
            {
                switch (message.Importance)
                {
                    case MessageImportance.Low: return 0;
                    case MessageImportance.High: return 2;
                    default: return 1;
                }
            }
            if (message.Headers.Contains(HeaderId.XPriority))
            {
                switch (message.XPriority)
                {
                    case XMessagePriority.Highest:
                    case XMessagePriority.High: return 2;
                    case XMessagePriority.Low:
                    case XMessagePriority.Lowest: return 0;
                    default: return 1;
                }
            }
            return null;
        }

        private static string HeaderText(MimeMessage message)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                message.Headers.WriteTo(stream);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static string NameFor(MimePart part, int number)
        {
            string extension;
            if (!MimeTypes.TryGetExtension(part.ContentType.MimeType, out extension)) extension = ".dat";
            return "attachment" + number.ToString(CultureInfo.InvariantCulture) + extension;
        }

        /// <summary>The text of an HTML body, for Body when a file has only HTML.</summary>
        internal static string HtmlToPlainText(string html)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            bool skip = false;
            using (StringReader reader = new StringReader(html))
            {
                MimeKit.Text.HtmlTokenizer tokenizer = new MimeKit.Text.HtmlTokenizer(reader);
                MimeKit.Text.HtmlToken token;
                while (tokenizer.ReadNextToken(out token))
                {
                    MimeKit.Text.HtmlTagToken tag = token as MimeKit.Text.HtmlTagToken;
                    MimeKit.Text.HtmlDataToken data = token as MimeKit.Text.HtmlDataToken;
                    if (tag != null)
                    {
                        if (tag.Id == MimeKit.Text.HtmlTagId.Script || tag.Id == MimeKit.Text.HtmlTagId.Style || tag.Id == MimeKit.Text.HtmlTagId.Head)
                            skip = !tag.IsEndTag;
                        switch (tag.Id)
                        {
                            case MimeKit.Text.HtmlTagId.Br:
                            case MimeKit.Text.HtmlTagId.P:
                            case MimeKit.Text.HtmlTagId.Div:
                            case MimeKit.Text.HtmlTagId.TR:
                            case MimeKit.Text.HtmlTagId.LI:
                            case MimeKit.Text.HtmlTagId.H1:
                            case MimeKit.Text.HtmlTagId.H2:
                            case MimeKit.Text.HtmlTagId.H3:
                                if (text.Length > 0 && text[text.Length - 1] != '\n') text.Append("\r\n");
                                break;
                        }
                    }
                    else if (data != null && !skip && !(data is MimeKit.Text.HtmlScriptDataToken))
                    {
                        text.Append(System.Text.RegularExpressions.Regex.Replace(data.Data, "\\s+", " "));
                    }
                }
            }
            return text.ToString().Trim();
        }

        private static string SafeFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            return name.Replace('\\', '_').Replace('/', '_');
        }

        // ------------------------------------------------------------------ .msg in (MsgReader)

        internal static void ImportMsg(RDOMail mail, string path)
        {
            // Only the properties read below come from the .msg file, and every other property in
            // it is dropped. Redemption's Import copies the file's MAPI properties as a whole, so
            // named and custom properties survive there but not in this stub.
            ItemData data = mail.Data;
            using (MsgReader.Outlook.Storage.Message message = new MsgReader.Outlook.Storage.Message(path, FileAccess.Read))
            {
                mail.Subject = message.Subject ?? "";
                if (message.Sender != null)
                {
                    mail.SenderName = string.IsNullOrEmpty(message.Sender.DisplayName) ? (message.Sender.Email ?? "") : message.Sender.DisplayName;
                    mail.SenderEmailAddress = message.Sender.Email ?? "";
                }
                if (message.SenderRepresenting != null && !string.IsNullOrEmpty(message.SenderRepresenting.DisplayName))
                    mail.SentOnBehalfOfName = message.SenderRepresenting.DisplayName;
                if (message.ReceivedBy != null && !string.IsNullOrEmpty(message.ReceivedBy.DisplayName))
                    mail.ReceivedByName = message.ReceivedBy.DisplayName;

                data.Recipients.Clear();
                List<string> to = new List<string>(), cc = new List<string>(), bcc = new List<string>();
                foreach (MsgReader.Outlook.Storage.Recipient recipient in message.Recipients)
                {
                    int type = 1;
                    List<string> names = to;
                    if (recipient.Type == MsgReader.Outlook.RecipientType.Cc) { type = 2; names = cc; }
                    else if (recipient.Type == MsgReader.Outlook.RecipientType.Bcc) { type = 3; names = bcc; }
                    string name = string.IsNullOrEmpty(recipient.DisplayName) ? (recipient.Email ?? "") : recipient.DisplayName;
                    data.Recipients.Add(new RecipientData
                    {
                        Name = name,
                        Address = recipient.Email ?? "",
                        AddressType = string.IsNullOrEmpty(recipient.AddressType) ? "SMTP" : recipient.AddressType,
                        Type = type,
                        Resolved = !string.IsNullOrEmpty(recipient.Email),
                    });
                    names.Add(name);
                }
                SetOrRemove(mail, "To", string.Join("; ", to));
                SetOrRemove(mail, "CC", string.Join("; ", cc));
                SetOrRemove(mail, "BCC", string.Join("; ", bcc));

                if (message.SentOn.HasValue) mail.SentOn = message.SentOn.Value.LocalDateTime;
                if (message.ReceivedOn.HasValue) mail.ReceivedTime = message.ReceivedOn.Value.LocalDateTime;
                else if (message.SentOn.HasValue) mail.ReceivedTime = message.SentOn.Value.LocalDateTime;

                string html = message.BodyHtml;
                string text = message.BodyText;
                if (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(html)) text = HtmlToPlainText(html);
                mail.Body = text ?? "";
                if (!string.IsNullOrEmpty(html))
                {
                    mail.HTMLBody = html;
                    mail.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                }
                else
                {
                    mail.Data.Props.Set("HTMLBody", null);
                    mail.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                }

                if (message.Importance.HasValue)
                {
                    switch (message.Importance.Value)
                    {
                        case MsgReader.Outlook.MessageImportance.Low: mail.Importance = 0; break;
                        case MsgReader.Outlook.MessageImportance.High: mail.Importance = 2; break;
                        default: mail.Importance = 1; break;
                    }
                }
                if (message.Categories != null && message.Categories.Count > 0) mail.Categories = string.Join(", ", message.Categories);
                if (!string.IsNullOrEmpty(message.TransportMessageHeaders)) data.Fields.Set("0x007D001F", message.TransportMessageHeaders);

                data.Attachments.Clear();
                foreach (object item in message.Attachments)
                {
                    MsgReader.Outlook.Storage.Attachment attachment = item as MsgReader.Outlook.Storage.Attachment;
                    MsgReader.Outlook.Storage.Message embedded = item as MsgReader.Outlook.Storage.Message;
                    if (attachment != null)
                    {
                        string name = string.IsNullOrEmpty(attachment.FileName) ? "attachment" + (data.Attachments.Count + 1) + ".dat" : attachment.FileName;
                        AttachmentData copy = new AttachmentData
                        {
                            FileName = name,
                            DisplayName = name,
                            Data = attachment.Data ?? new byte[0],
                            Position = attachment.RenderingPosition,
                        };
                        if (!string.IsNullOrEmpty(attachment.ContentId)) copy.Fields.Set(PR_ATTACH_CONTENT_ID, attachment.ContentId);
                        if (attachment.IsContactPhoto) copy.Fields.Set(PR_ATTACHMENT_CONTACTPHOTO, true);
                        data.Attachments.Add(copy);
                    }
                    else if (embedded != null)
                    {
                        byte[] bytes;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            embedded.Save(stream);
                            bytes = stream.ToArray();
                        }
                        string name = SafeFileName(string.IsNullOrEmpty(embedded.Subject) ? "message" : embedded.Subject) + ".msg";
                        data.Attachments.Add(new AttachmentData { FileName = name, DisplayName = name, Data = bytes, Type = 5, Position = embedded.RenderingPosition });
                    }
                }
            }
        }

        // ------------------------------------------------------------------ .msg out (MsgKit)

        internal static void SaveMsg(RDOMail mail, string path)
        {
            // Only these reach the file: sender, subject, sent state, read-receipt flag,
            // recipients, bodies, dates, importance, sensitivity, and each attachment's bytes,
            // name, position and content ID. Categories, transport headers and all other Fields
            // are not written. Redemption's SaveAs writes the item's MAPI properties in full.
            MsgKit.Sender sender = new MsgKit.Sender(mail.SenderEmailAddress, mail.SenderName);
            List<MemoryStream> streams = new List<MemoryStream>();
            try
            {
                using (MsgKit.Email email = new MsgKit.Email(sender, mail.Subject, !mail.Sent, mail.ReadReceiptRequested))
                {
                    AddRecipients(email, mail, 1, mail.To);
                    AddRecipients(email, mail, 2, mail.CC);
                    AddRecipients(email, mail, 3, mail.BCC);

                    email.BodyText = mail.Body;
                    if (mail.HTMLBody.Length > 0) email.BodyHtml = mail.HTMLBody;
                    if (mail.SentOn != Values.NoDate) email.SentOn = mail.SentOn.ToUniversalTime();
                    if (mail.ReceivedTime != Values.NoDate) email.ReceivedOn = mail.ReceivedTime.ToUniversalTime();
                    switch (mail.Importance)
                    {
                        case 0: email.Importance = MsgKit.Enums.MessageImportance.IMPORTANCE_LOW; break;
                        case 2: email.Importance = MsgKit.Enums.MessageImportance.IMPORTANCE_HIGH; break;
                        default: email.Importance = MsgKit.Enums.MessageImportance.IMPORTANCE_NORMAL; break;
                    }
                    if (mail.Sensitivity != 0)
                        email.AddProperty(MsgKit.PropertyTags.PR_SENSITIVITY, mail.Sensitivity,
                            MsgKit.Enums.PropertyFlags.PROPATTR_READABLE | MsgKit.Enums.PropertyFlags.PROPATTR_WRITABLE);

                    foreach (AttachmentData attachment in mail.Data.Attachments)
                    {
                        MemoryStream stream = new MemoryStream(attachment.Data, false);
                        streams.Add(stream);
                        string contentId = attachment.Fields.Get(PR_ATTACH_CONTENT_ID) as string;
                        string name = string.IsNullOrEmpty(attachment.FileName) ? attachment.DisplayName : attachment.FileName;
                        email.Attachments.Add(stream, name, attachment.Position, !string.IsNullOrEmpty(contentId), contentId ?? "");
                    }

                    string directory = Path.GetDirectoryName(Path.GetFullPath(path));
                    if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
                    email.Save(path);
                }
            }
            finally
            {
                foreach (MemoryStream stream in streams) stream.Dispose();
            }
        }

        /// <summary>The message's recipients of one type (1 To, 2 CC, 3 BCC); when it has none of that type,
        /// those of its To/CC/BCC text ("a@b.c; Name &lt;d@e.f&gt;; Name").</summary>
        private static void AddRecipients(MsgKit.Email email, RDOMail mail, int type, string text)
        {
            List<RecipientData> recipients = mail.Data.Recipients.Where(r => r.Type == type).ToList();
            if (recipients.Count == 0)
            {
                AddText(email, text, type);
                return;
            }
            foreach (RecipientData recipient in recipients)
            {
                if (recipient.Address.Length > 0) AddOne(email, recipient.Address, recipient.Name, type);
                else AddText(email, recipient.Name, type);
            }
        }

        private static void AddText(MsgKit.Email email, string text, int type)
        {
            if (string.IsNullOrWhiteSpace(text)) return;
            foreach (string piece in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (piece.Trim().Length == 0) continue;
                string name, address;
                Addresses.Split(piece, out name, out address);
                AddOne(email, address, name, type);
            }
        }

        private static void AddOne(MsgKit.Email email, string address, string name, int type)
        {
            address = address ?? "";
            name = string.IsNullOrEmpty(name) ? address : name;
            switch (type)
            {
                case 2: email.Recipients.AddCc(address, name); break;
                case 3: email.Recipients.AddBcc(address, name); break;
                case 0: break; // the originator is the sender
                default: email.Recipients.AddTo(address, name); break;
            }
        }
    }
}
