/*
 * Plain data holder for a feedback message: a comment, a company name and two email addresses.
 */
namespace Core.Contract.Mailing
{
    public class Feedback
    {
        public string Comment { get; set; }
        public string CompanyName { get; set; }
        public string EmailAddress { get; set; }
        public string SenderEmail { get; set; }
    }
}
