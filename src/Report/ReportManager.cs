/*
 * Holds one shared TGAReport instance as a static field.
 */
namespace Report
{
    public class ReportManager
    {
        public static TGAReport TGA = new TGAReport();
    }
}
