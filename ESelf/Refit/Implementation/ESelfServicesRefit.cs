/*
 * Implements IHistoryRefitService and IPersonalDataRefitService by turning each call into an HTTP
 * request through Refit's IRequestBuilder. Each method puts its arguments into an object array and
 * asks BuildRestResultFuncForMethod for the function matching the method's name and parameter
 * types. It calls that function with the stored HttpClient and casts the returned object to the
 * declared Task type. Every interface method is written twice, once public and once explicit, with
 * identical bodies. PreserveAttribute, declared at the end in its own namespace, marks these
 * classes for the Xamarin linker, which recognises the attribute by its name.
 */
namespace Refit.Implementation
{
    using global::Microsoft.Extensions.Logging;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Http;
    using System.Reflection;
    using System.Threading.Tasks;
    using global::System.Text.Json;
    using ESelf.Services.Refit;
    using ESelf.Models;

    [global::ESelfRefitInternalGenerated.Preserve]
    [Obfuscation (Exclude=true)]
    [EditorBrowsable (EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    [ExcludeFromCodeCoverage]
    internal static partial class Generated
    {
        /// <summary>
        /// Two calls against report history: listing reports, and deleting one by transaction id.
        /// </summary>
        [global::ESelfRefitInternalGenerated.Preserve]
        [Obfuscation (Exclude=true)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        class ESelfServicesRefitIHistoryRefitService : ESelf.Services.Refit.IHistoryRefitService
        {
            /// <summary>
            /// This client is handed to every built function, so its base address and handlers
            /// decide where the requests go.
            /// </summary>
            public HttpClient Client { get; }
            /// <summary>
            /// Shared by every method; it resolves a method name plus parameter types to a function
            /// that takes the HttpClient and an object[] and returns object.
            /// </summary>
            readonly IRequestBuilder requestBuilder;

            
            public ESelfServicesRefitIHistoryRefitService (HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder=requestBuilder;
                
            }

            
            public Task<ICollection<ESelf.Models.Report>> GetReports ()
            {
                // Empty because GetReports has no parameters, which matches the empty Type[]
                // passed on the next line.
                var arguments = new object[] {  };
                // If the builder's result is not a Task<ICollection<Report>>, this cast throws
                // InvalidCastException before the caller can await anything.
                return (Task<ICollection<ESelf.Models.Report>>)requestBuilder.BuildRestResultFuncForMethod("GetReports", new Type[] {  })(Client, arguments);
            }


            
            public Task  DeleteReport (int transactionId)
            {
                // Arguments go in declaration order, and their positions must line up with the
                // Type[] on the next line, here a single int.
                var arguments = new object[] { transactionId };
                // A plain Task, so callers learn only whether the request completed or failed,
                // with no response body.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteReport", new Type[] { typeof(int) })(Client, arguments);
            }
            
            /// <summary>
            /// Interface callers land here and get the same request as the public GetReports above.
            /// </summary>
            Task<ICollection<ESelf.Models.Report>> global::ESelf.Services.Refit.IHistoryRefitService.GetReports ()
            {
                var arguments = new object[] {  };
                return (Task<ICollection<ESelf.Models.Report>>)requestBuilder.BuildRestResultFuncForMethod("GetReports", new Type[] {  })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IHistoryRefitService.DeleteReport (int transactionId)
            {
                var arguments = new object[] { transactionId };
                // Same single-int argument layout as the public DeleteReport.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteReport", new Type[] { typeof(int) })(Client, arguments);
            }
        }

        /// <summary>
        /// Nine calls covering the PIN, account deletion, profiles, the main profile and the user
        /// token.
        /// </summary>
        [global::ESelfRefitInternalGenerated.Preserve]
        [Obfuscation (Exclude=true)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        class ESelfServicesRefitIPersonalDataRefitService : ESelf.Services.Refit.IPersonalDataRefitService
        {
            public HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            
            /// <summary>
            /// Neither argument is checked for null here.
            /// </summary>
            public ESelfServicesRefitIPersonalDataRefitService (HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder=requestBuilder;
                
            }

            
            public Task  SendPin (ESelf.Models.PinHolder pin)
            {
                var arguments = new object[] { pin };
                // The builder looks the method up by the string and the Type[] together, so both
                // must match the interface declaration.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("SendPin", new Type[] { typeof(ESelf.Models.PinHolder) })(Client, arguments);
            }


            
            public Task<ESelf.Models.PinHolder> GetPin ()
            {
                var arguments = new object[] {  };
                // The PIN comes back as a PinHolder, the same type that SendPin uploads.
                return (Task<ESelf.Models.PinHolder>)requestBuilder.BuildRestResultFuncForMethod("GetPin", new Type[] {  })(Client, arguments);
            }


            
            public Task  DeleteAccount ()
            {
                var arguments = new object[] {  };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteAccount", new Type[] {  })(Client, arguments);
            }


            
            public Task  CreateProfile (ESelf.Models.ProfileSimpleDTO profile)
            {
                var arguments = new object[] { profile };
                // CreateProfile and UpdateProfile take the same ProfileSimpleDTO type, so only the
                // name string tells the builder which request to build.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("CreateProfile", new Type[] { typeof(ESelf.Models.ProfileSimpleDTO) })(Client, arguments);
            }


            
            public Task  DeleteProfile (int profileId)
            {
                var arguments = new object[] { profileId };
                // The profile is addressed by its int id, the same way DeleteReport addresses a
                // report.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteProfile", new Type[] { typeof(int) })(Client, arguments);
            }


            
            public Task  UpdateProfile (ESelf.Models.ProfileSimpleDTO profile)
            {
                var arguments = new object[] { profile };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new Type[] { typeof(ESelf.Models.ProfileSimpleDTO) })(Client, arguments);
            }


            
            public Task  UpdateMainProfile (ESelf.Models.PersonalDataSimpleDTO personal)
            {
                var arguments = new object[] { personal };
                // Takes PersonalDataSimpleDTO rather than ProfileSimpleDTO, so it resolves to a
                // separate request.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("UpdateMainProfile", new Type[] { typeof(ESelf.Models.PersonalDataSimpleDTO) })(Client, arguments);
            }


            
            public Task<ICollection<ESelf.Models.ProfileSimpleDTO>> GetProfiles ()
            {
                var arguments = new object[] {  };
                // Returns the profile list as ICollection<ProfileSimpleDTO>; the cast fails if the
                // builder yields a different task type.
                return (Task<ICollection<ESelf.Models.ProfileSimpleDTO>>)requestBuilder.BuildRestResultFuncForMethod("GetProfiles", new Type[] {  })(Client, arguments);
            }


            
            public Task  DeactivateUserToken ()
            {
                var arguments = new object[] {  };
                // Like DeleteAccount, this sends no arguments, and the empty Type[] selects the
                // parameterless method.
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeactivateUserToken", new Type[] {  })(Client, arguments);
            }
            
            /// <summary>
            /// The explicit implementations below repeat the public bodies, so a call through the
            /// interface and a call on the class build the same request.
            /// </summary>
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.SendPin (ESelf.Models.PinHolder pin)
            {
                var arguments = new object[] { pin };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("SendPin", new Type[] { typeof(ESelf.Models.PinHolder) })(Client, arguments);
            }


            
            Task<ESelf.Models.PinHolder> global::ESelf.Services.Refit.IPersonalDataRefitService.GetPin ()
            {
                var arguments = new object[] {  };
                return (Task<ESelf.Models.PinHolder>)requestBuilder.BuildRestResultFuncForMethod("GetPin", new Type[] {  })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.DeleteAccount ()
            {
                var arguments = new object[] {  };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteAccount", new Type[] {  })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.CreateProfile (ESelf.Models.ProfileSimpleDTO profile)
            {
                var arguments = new object[] { profile };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("CreateProfile", new Type[] { typeof(ESelf.Models.ProfileSimpleDTO) })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.DeleteProfile (int profileId)
            {
                var arguments = new object[] { profileId };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeleteProfile", new Type[] { typeof(int) })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.UpdateProfile (ESelf.Models.ProfileSimpleDTO profile)
            {
                var arguments = new object[] { profile };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new Type[] { typeof(ESelf.Models.ProfileSimpleDTO) })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.UpdateMainProfile (ESelf.Models.PersonalDataSimpleDTO personal)
            {
                var arguments = new object[] { personal };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("UpdateMainProfile", new Type[] { typeof(ESelf.Models.PersonalDataSimpleDTO) })(Client, arguments);
            }


            
            Task<ICollection<ESelf.Models.ProfileSimpleDTO>> global::ESelf.Services.Refit.IPersonalDataRefitService.GetProfiles ()
            {
                var arguments = new object[] {  };
                return (Task<ICollection<ESelf.Models.ProfileSimpleDTO>>)requestBuilder.BuildRestResultFuncForMethod("GetProfiles", new Type[] {  })(Client, arguments);
            }


            
            Task  global::ESelf.Services.Refit.IPersonalDataRefitService.DeactivateUserToken ()
            {
                var arguments = new object[] {  };
                return (Task )requestBuilder.BuildRestResultFuncForMethod("DeactivateUserToken", new Type[] {  })(Client, arguments);
            }
        }
    }
}
namespace ESelfRefitInternalGenerated
{
    using System;

    /// <summary>
    /// Allowed on most member kinds, so it can be placed wherever the linker must keep code that is
    /// reached only through reflection.
    /// </summary>
    [AttributeUsage (System.AttributeTargets.Class | System.AttributeTargets.Constructor | System.AttributeTargets.Delegate | System.AttributeTargets.Enum | System.AttributeTargets.Event | System.AttributeTargets.Field | System.AttributeTargets.Interface | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Struct)]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed class PreserveAttribute : Attribute
    {
        /// <summary>
        /// Public fields so that a usage can set them as named arguments; the usages above set
        /// neither, which leaves both false.
        /// </summary>
        public Boolean AllMembers;
        public Boolean Conditional;

        public PreserveAttribute()
        {
        }
    }
}
