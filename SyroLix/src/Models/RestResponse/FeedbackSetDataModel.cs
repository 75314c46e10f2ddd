/*
 * Three levels of feedback lookup data: directions, types and reasons. Each level appears both as
 * a flat list in FeedbackSetDataModel and as a nested list inside its parent. Children repeat
 * their parents' DirectionId and TypeId, so a flat list can be grouped by matching those ids. No
 * key attributes are set, so binding relies on the C# names.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class FeedbackSetDataModel
    {
        public IEnumerable<FeedbackDirection> FeedbackDirectionList { get; set; }
        public IEnumerable<FeedbackType> FeedbackTypeList { get; set; }
        public IEnumerable<FeedbackReason> FeedbackReasonList { get; set; }
    }

    public class FeedbackDirection
    {
        public int DirectionId { get; set; }
        public string Descr { get; set; }
        public List<FeedbackType> FeedbackTypeList { get; set; }
    }

    public class FeedbackType
    {
        public int DirectionId { get; set; }
        public int TypeId { get; set; }
        public string Descr { get; set; }
        public bool IsReasonReqired { get; set; }
        public List<FeedbackReason> FeedbackReasonList { get; set; }
    }

    public class FeedbackReason
    {
        public int DirectionId { get; set; }
        public int TypeId { get; set; }
        /// <summary>
        /// Nullable, so a reason without an id stays null instead of becoming 0.
        /// </summary>
        public int? ReasonId { get; set; }
        public string Descr { get; set; }
    }
}
