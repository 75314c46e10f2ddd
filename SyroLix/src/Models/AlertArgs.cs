/*
 * Holds the title and body text for a simple alert request.
 */
namespace SyroLix.Models;
public class AlertArgs
{
    public AlertArgs(string title, string body)
    {
        Title = title;
        Body = body;
    }

    public string Title { get; set; }

    public string Body { get; set; }
}
