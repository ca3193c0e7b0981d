/*
 * Sends a plain-text report mail asynchronously over SMTP with SSL. The host and port come from
 * environment variables, with fallbacks when those are unset. The certificate callback is
 * installed just before sending.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public static class MailSender
{
	/// <summary>
	/// Accepts a server certificate only when no SSL policy error was reported.
	/// </summary>
	static RemoteCertificateValidationCallback certificateValidation = delegate(object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors){ return sslPolicyErrors == SslPolicyErrors.None; };
	
	static public void Send(string iSubject, string iBody)
	{
		MailMessage mail = new MailMessage();
		mail.From = new MailAddress("crash.reporter@mail.example");
		mail.To.Add("crash.inbox@mail.example");
		mail.Subject = iSubject;
		mail.Body = iBody;
		
		SmtpClient smtpServer = new SmtpClient();
		smtpServer.Host = Environment.GetEnvironmentVariable("SPIRITRUN_SMTP_HOST") ?? "smtp.gmail.com";
		// int.Parse throws a FormatException if the port variable is set to something that is not
		// a number.
		smtpServer.Port = int.Parse(Environment.GetEnvironmentVariable("SPIRITRUN_SMTP_PORT") ?? "587");
		smtpServer.Credentials = new NetworkCredential("crash.reporter@mail.example", "<SMTP_PASSWORD>") as ICredentialsByHost;
		smtpServer.EnableSsl = true;
		smtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
		
		// ServicePointManager holds this callback for the whole process, so it also applies to
		// later TLS connections made elsewhere.
		ServicePointManager.ServerCertificateValidationCallback = certificateValidation;
		// Returns without waiting for delivery; each call builds its own SmtpClient, so repeated
		// sends do not share one pending operation.
		smtpServer.SendAsync(mail, "" );
	}
}
