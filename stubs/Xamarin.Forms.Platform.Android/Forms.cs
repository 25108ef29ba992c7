// Stand-in for Xamarin.Forms.Platform.Android's Forms class: installs headless platform services on the stand-in Android.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            // This stub always sets the Phone idiom; Xamarin.Forms on Android picks Tablet when
            // the smallest screen width is 600 dp or more.
            Device.SetIdiom(TargetIdiom.Phone);
            Device.PlatformServices = new PlatformServices(activity);
            Device.Info = new StandInDeviceInfo(activity.Resources.DisplayMetrics);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Returns an empty dictionary here, where the Android provider fills it with the
            /// device styles such as TitleStyle and BodyStyle.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Keeps Application.Properties in the app's data folder, as the Android platform does.</summary>
        class Deserializer : IDeserializer
        {
            static string File => Path.Combine(Phone.DataFolder, "PropertyStore.forms");

            static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!System.IO.File.Exists(File))
                {
                    return Task.FromResult<IDictionary<string, object>>(null);
                }
                using var stream = System.IO.File.OpenRead(File);
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                using var stream = System.IO.File.Create(File);
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }
}
