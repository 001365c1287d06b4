/*
 * Read-only webhook payload shape, generic over its data type, which must implement
 * IPeakWebhookData.
 */
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    public interface IPeakWebhook<TData> where TData : IPeakWebhookData
    {
        System.Boolean success { get; }
        TData data { get; }
        System.String _event { get; }
        System.String message { get; }
        IList<System.String> errors { get; }

        System.String contract_id { get; }
    }
}
