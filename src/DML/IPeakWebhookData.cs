namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Marker for the data payload of a Peak webhook.
    /// </summary>
    public interface IPeakWebhookData
    {
    }
}
