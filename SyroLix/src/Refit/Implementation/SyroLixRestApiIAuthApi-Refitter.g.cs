namespace Refit.Implementation;

internal static partial class GeneratedSyroLix
{
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::SyroLixRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    class SyroLixRestApiIAuthApi : global::SyroLix.Rest.Api.IAuthApi
    {
        
        /// <inheritdoc />
        public global::System.Net.Http.HttpClient Client { get; }

        readonly global::Refit.IRequestBuilder requestBuilder;


        /// <inheritdoc />
        public SyroLixRestApiIAuthApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> GetAccessToken(string mode, string userName, string password)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAccessToken", new global::System.Type[]{typeof(string),typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{mode,userName,password});
        }

        /// <inheritdoc />
        public global::System.Threading.Tasks.Task<string> UpdateAccessToken(string expiredToken)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateAccessToken", new global::System.Type[]{typeof(string)}, null)).Invoke(Client, new object[]{expiredToken});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IAuthApi.GetAccessToken(string mode, string userName, string password)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAccessToken", new global::System.Type[]{typeof(string),typeof(string),typeof(string)}, null)).Invoke(Client, new object[]{mode,userName,password});
        }

        /// <inheritdoc />
        global::System.Threading.Tasks.Task<string> global::SyroLix.Rest.Api.IAuthApi.UpdateAccessToken(string expiredToken)
        {
            return (global::System.Threading.Tasks.Task<string>)((global::System.Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateAccessToken", new global::System.Type[]{typeof(string)}, null)).Invoke(Client, new object[]{expiredToken});
        }
    }
}
