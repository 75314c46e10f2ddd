/*
 * Reactive client profile filled from JSON, with IsLoaded marking that real data has arrived.
 * Every mapped property is [Reactive], so bindings see each assignment, including those made by
 * the deserializer; the constructor watches Id and raises IsLoaded from it.
 */
using System;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse;

public class ClientInfoModel : ReactiveObject
{
    [JsonPropertyName("clientId")]
    [Reactive]
    public int Id { get; set; }

    [JsonPropertyName("descr")]
    [Reactive]
    public string Description { get; set; }

    [JsonPropertyName("sex")]
    [Reactive]
    public string Sex { get; set; }

    [JsonPropertyName("birthday")]
    [Reactive]
    public string Birthday { get; set; }

    [JsonPropertyName("Login")]
    [Reactive]
    public string Login { get; set; }

    [JsonPropertyName("HasPassword")]
    [Reactive]
    public bool HasPassword { get; set; }

    [JsonPropertyName("ModifyTemplatesMode")]
    [Reactive]
    public int ModifyTemplatesMode { get; set; }

    [JsonPropertyName("PersonalDealerId")]
    [Reactive]
    public int PersonalDealerId { get; set; }

    [JsonPropertyName("PersonalDealerDescr")]
    [Reactive]
    public string PersonalDealerDescr { get; set; }

    [JsonPropertyName("PersonalInfoEnable")]
    [Reactive]
    public bool PersonalInfoEnable { get; set; }

    [JsonPropertyName("PersonalInfoEnableDate")]
    [Reactive]
    public string PersonalInfoEnableDate { get; set; }

    [JsonPropertyName("firstFamilyId")]
    [Reactive]
    public int FirstFamilyId { get; set; }


    public ClientInfoModel()
    {
        // WhenAnyValue first emits the initial 0, which Where drops; when deserialization sets Id
        // to, say, 42, IsLoaded becomes true. Because zero never passes, resetting Id to 0 leaves
        // IsLoaded true.
        this.WhenAnyValue(vm => vm.Id)
            .Where(x => x != 0)
            .Subscribe(x => IsLoaded = x != 0);
    }

    /// <summary>
    /// Set from Id in the constructor subscription rather than named by a JsonPropertyName
    /// attribute.
    /// </summary>
    [Reactive]
    public bool IsLoaded { get; set; }
}
