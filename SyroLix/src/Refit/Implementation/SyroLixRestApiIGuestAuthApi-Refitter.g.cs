namespace Refit.Implementation;

internal static partial class GeneratedSyroLix
{
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::SyroLixRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    class SyroLixRestApiIGuestAuthApi : global::SyroLix.Rest.Api.IGuestAuthApi
    {
        
        /// <inheritdoc />
        public global::System.Net.Http.HttpClient Client { get; }

        readonly global::Refit.IRequestBuilder requestBuilder;


        /// <inheritdoc />
        public SyroLixRestApiIGuestAuthApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetGuestToken()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetGuestToken", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IGuestAuthApi.GetGuestToken()
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetGuestToken", global::System.Array.Empty<global::System.Type>(), null)).Invoke(Client, global::System.Array.Empty<object>());
        }
    }
}
