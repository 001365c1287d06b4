/*
 * Carries the fields of a webhook callback query as plain strings, so callers must parse the start
 * and end date-times themselves.
 */
namespace IXTEREN.Consig.DML
{
    public class ApiQiTechConsultaWebHookRequest
    {
        public string event_type { get; set; }

        public string callback_status { get; set; }

        public string origin_key { get; set; }

        public string start_datetime { get; set; }

        public string end_datetime { get; set; }
    }
}
