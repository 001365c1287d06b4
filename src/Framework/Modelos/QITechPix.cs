/*
 * Data shapes for a manual Pix transfer. The request carries the amount, the message, the transfer
 * type and a control key, and nests the target account with its owner and ispb. The property names
 * stay in snake_case, so a default JSON serializer writes them exactly as they are spelled.
 */
using System.ComponentModel;

namespace IXTEREN.Modelos.QITech.Pix
{
    /// <summary>A manual Pix transfer request to the QI Tech banking API.</summary>
    public class RequestTransferManual
    {
        public string pix_message { get; set; }
        public string pix_transfer_type { get; set; }
        public RequestTransferManualTargetAccount target_account { get; set; }
        public string request_control_key { get; set; }
        public double transaction_amount { get; set; }
    }

    public class RequestTransferManualTargetAccount
    {
        public string account_type { get; set; }
        public string account_branch { get; set; }
        public string account_number { get; set; }
        public string account_digit { get; set; }
        public string owner_document_number { get; set; }
        public string owner_name { get; set; }
        public string ispb { get; set; }
    }

    public enum TransferTypes
    {
        /// <summary>
        /// DefaultValue holds the lower-case text "dict", while the enum member name is upper case.
        /// </summary>
        [DefaultValue("dict")] DICT
    }
}
