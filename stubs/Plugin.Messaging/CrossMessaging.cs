// Stand-in for Xam.Plugins.Messaging (Plugin.Messaging): off a phone there is no mail app to hand
// a message to, so the messages the app sends are kept (EmailMessenger.SentMessages) and raised
// (EmailMessenger.Sent) for the host or a test to see.
using System;
using System.Collections.Generic;

namespace Plugin.Messaging
{
    public interface IEmailMessage
    {
        string Subject { get; }

        string Body { get; }
    }

    internal class EmailMessage : IEmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }
    }

    public class EmailMessageBuilder
    {
        private readonly EmailMessage _message = new EmailMessage();

        public EmailMessageBuilder Subject(string subject)
        {
            _message.Subject = subject;
            return this;
        }

        public EmailMessageBuilder Body(string body)
        {
            _message.Body = body;
            return this;
        }

        public IEmailMessage Build()
        {
            return _message;
        }
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }

        void SendEmail(IEmailMessage email);
    }

    public class EmailTask : IEmailTask
    {
        private readonly List<IEmailMessage> _sent = new List<IEmailMessage>();

        /// <summary>The mail app's place is always there to take a message.</summary>
        public bool CanSendEmail => true;

        /// <summary>The messages handed to the mail app, oldest first.</summary>
        public IReadOnlyList<IEmailMessage> SentMessages
        {
            get { lock (_sent) return _sent.ToArray(); }
        }

        /// <summary>Raised for each message handed to the mail app.</summary>
        public event EventHandler<IEmailMessage> Sent;

        public void SendEmail(IEmailMessage email)
        {
            if (email == null) throw new ArgumentNullException(nameof(email));
            lock (_sent) _sent.Add(email);
            Sent?.Invoke(this, email);
        }
    }

    public interface IMessaging
    {
        IEmailTask EmailMessenger { get; }
    }

    internal class Messaging : IMessaging
    {
        public IEmailTask EmailMessenger { get; } = new EmailTask();
    }

    public static class CrossMessaging
    {
        private static readonly Lazy<IMessaging> Implementation = new Lazy<IMessaging>(() => new Messaging());

        /// <summary>The stand-in serves this platform.</summary>
        public static bool IsSupported => true;

        public static IMessaging Current => Implementation.Value;
    }
}
