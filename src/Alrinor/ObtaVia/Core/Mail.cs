using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.ObtaVia.Core.Properties;
using log4net;

// ReSharper disable once CheckNamespace
namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Some helper functions for email
    /// </summary>
    public static class Mail
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool IsValidAddress(string address)
        {
            try
            {
                var eMail = new MailMessage(address, address);
                return eMail.To.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool MailTo(
            string receivers,
            string subject,
            string body,
            List<string> fileAttachments,
            GmMailSetting mailSettings
            )
        {
            SmtpClient client = null;
            MailMessage message = null;
            try
            {
                // prepare receivers list
                var strReceivers = receivers.Replace(';', ',');
                var arrReceivers = strReceivers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (!arrReceivers.Any())
                {
                    Log.DebugFormat("No receivers defined.");
                    return false;
                }

                client = new SmtpClient(mailSettings.SmtpServer, mailSettings.SmtpPort);
                client.EnableSsl = mailSettings.EnableSsl;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;

                // Authenticate only when needed
                if (!string.IsNullOrEmpty(mailSettings.SmtpUser))
                {
                    var cred = new NetworkCredential(mailSettings.SmtpUser, mailSettings.SmtpPassword);
                    client.UseDefaultCredentials = false;
                    client.Credentials = cred;
                }

                message = new MailMessage();
                message.From = new MailAddress(mailSettings.AddressOfSender);
                message.Subject = subject;
                message.Body = body;

                foreach (var receiver in arrReceivers)
                {
                    Log.InfoFormat("Sending eMail to '{0}', subject: '{1}'.",receiver, subject);
                    message.To.Clear();
                    message.To.Add(new MailAddress(receiver));

                    // Add attachments; those of the previous receiver release their files first
                    foreach (Attachment attachment in message.Attachments)
                    {
                        attachment.Dispose();
                    }
                    message.Attachments.Clear();
                    if (fileAttachments != null && fileAttachments.Any())
                    {
                        foreach (string s in fileAttachments)
                        {
                            if (File.Exists(s))
                            {
                                message.Attachments.Add(new Attachment(s));
                            }
                            else
                            {
                                Log.ErrorFormat("Mail attachment error. File '{0}' not found!", s);
                            }
                        }
                    }

                    message.ReplyToList.Clear();
                    // Set Display name for From Mail if it is not empty
                    message.ReplyToList.Add(string.IsNullOrEmpty(mailSettings.DisplayName) ? new MailAddress(mailSettings.AddressOfSender) : new MailAddress(mailSettings.AddressOfSender, mailSettings.DisplayName));

                    message.IsBodyHtml = true;
                    client.Send(message);
                    Log.InfoFormat("eMail successfully sent to '{0}' subject:{1} body:{2}.", receiver, subject, body);
                }

                return true;
            }
            catch (SmtpException e)
            {
                Log.Error(e);
                return false;
            }
            finally
            {
                // releases the attachment files and the connection
                if (message != null)
                {
                    message.Attachments.Dispose();
                    message.Dispose();
                }
                if (client != null)
                    client.Dispose();
            }
        }

        public static bool MailTo(string receiver, string subject, string body, List<string> fileAttachments)
        {
            var mailSettings = new GmMailSetting
                {
                    SmtpServer = GlobalSettings.MailServer,
                    SmtpPort = GlobalSettings.MailServerPort,
                    SmtpUser = GlobalSettings.MailUser,
                    SmtpPassword = GlobalSettings.MailPassword,
                    EnableSsl = GlobalSettings.MailEnableSsl, 
                    AddressOfSender = GlobalSettings.MailAddress,
                    DisplayName= GlobalSettings.MailDisplayName
                };

            return MailTo(receiver, subject, body, fileAttachments, mailSettings);
        }

        public static bool SendTestMail(
            string mailAddress,
            string addressOfSender,
            string smtpServer,
            int smtpPort,
            string smtpUser,
            string smtpPassword,
            bool enableSsl
            )
        {
            var mailSettings = new GmMailSetting
                {
                    SmtpServer = smtpServer, 
                    SmtpPort = smtpPort, 
                    SmtpUser = smtpUser, 
                    SmtpPassword = smtpPassword, 
                    EnableSsl = enableSsl, 
                    AddressOfSender = addressOfSender
                };
            return MailTo(mailAddress, Resource.SubjectOfTestMail, "", null, mailSettings);
        }
    }
}
