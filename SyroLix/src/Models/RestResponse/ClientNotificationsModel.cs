/*
 * Reactive set of notification flags and counts for a client, deserialized from JSON. The
 * ...Exists flags say whether a kind of item is present, and the ...Qnt properties carry counts
 * for several of those kinds. All are [Reactive], so bound badges update on each assignment, and
 * IsLoaded follows SetId the same way ClientInfoModel follows Id.
 */
using System;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse;

public class ClientNotificationsModel : ReactiveObject
{

    [JsonPropertyName("setId")]
    [Reactive]
    public int SetId { get; set; }

    [JsonPropertyName("NewMessagesExists")]
    [Reactive]
    public bool NewMessagesExists { get; set; }

    [JsonPropertyName("CarServiceEventsExists")]
    [Reactive]
    public bool CarServiceEventsExists { get; set; }

    [JsonPropertyName("NewNewsExists")]
    [Reactive]
    public bool NewNewsExists { get; set; }

    [JsonPropertyName("newDealerNewsExists")]
    [Reactive]
    public bool NewDealerNewsExists { get; set; }

    [JsonPropertyName("newSurveyExists")]
    [Reactive]
    public bool NewSurveyExists { get; set; }

    /// <summary>
    /// Has no JsonPropertyName, unlike its neighbours, so it is matched only by its own name or
    /// stays false.
    /// </summary>
    [Reactive]
    public bool NewSurveySSIExists { get; set; }

    [JsonPropertyName("newForumExists")]
    [Reactive]
    public bool NewForumExists { get; set; }

    [JsonPropertyName("DealerActionsExists")]
    [Reactive]
    public bool DealerActionsExists { get; set; }

    [JsonPropertyName("ServiceAppointmentExists")]
    [Reactive]
    public bool ServiceAppointmentExists { get; set; }

    [JsonPropertyName("newMessagesQnt")]
    [Reactive]
    public int NewMessagesQnt { get; set; }

    [JsonPropertyName("carServiceEventsQnt")]
    [Reactive]
    public int CarServiceEventsQnt { get; set; }

    [JsonPropertyName("newNewsQnt")]
    [Reactive]
    public int NewNewsQnt { get; set; }

    [JsonPropertyName("NewDealerNewsQnt")]
    [Reactive]
    public int NewDealerNewsQnt { get; set; }

    [JsonPropertyName("newSurveyQnt")]
    [Reactive]
    public int NewSurveyQnt { get; set; }

    [JsonPropertyName("newForumQnt")]
    [Reactive]
    public int NewForumQnt { get; set; }

    public ClientNotificationsModel()
    {
        // The starting SetId of 0 is filtered out; after deserializing a setId of 5, SetId
        // changes, the subscription fires and IsLoaded becomes true, and it stays true even if
        // SetId returns to 0.
        this.WhenAnyValue(vm => vm.SetId)
            .Where(x => x != 0)
            .Subscribe(x => IsLoaded = x != 0);
    }

    [Reactive]
    public bool IsLoaded { get; set; }
}
