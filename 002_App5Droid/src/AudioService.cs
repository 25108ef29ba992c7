/*
 * Plays a sound file from the app's assets. Each call uses a new MediaPlayer that starts from its
 * Prepared handler and releases itself when playback completes, so overlapping calls play at the
 * same time.
 */
using App5.Code;
using Android.Media;
using Xamarin.Essentials;
using AApp = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(App5.Droid.AudioService))]
namespace App5.Droid
{
    public class AudioService : IAudio
    {
        public AudioService()
        {
        }
        public void PlayAudioFile(string fileName)
        {
            var player = new MediaPlayer();
            var fd = AApp.Context.Assets.OpenFd(fileName);
            player.Prepared += (s, e) => { player.Start(); };
            player.Completion += (s, e) => { player.Release(); };
            player.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
            // Once SetDataSource returns, the player holds its own reference to the file, so
            // closing the descriptor here does not stop playback.
            fd.Close();
            player.Prepare();
        }
    }
}
