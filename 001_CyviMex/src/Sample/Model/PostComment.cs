/*
 * Carries one comment's fields and its author's avatar for display, and AvatarSource is the only
 * property that raises PropertyChanged. Its getter builds an image on first read and caches it. It
 * uses AvatarBytes when they are non-empty and otherwise the Avatar URL.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using static CyviMex.Helper.Utility;
namespace CyviMex.Sample.Model
{
    public class PostComment : INotifyPropertyChanged
    {
        public string CommentId { get; set; }
        public string ProfileId { get; set; }
        public string UserName { get; set; }
        public string CommentByUserId { get; set; }
        public string Comment { get; set; }
        public DateTime CreatedAt { get; set; }
        public string AvatarRanking { get; set; }

        /// <summary>
        /// Assigning Avatar or AvatarBytes after AvatarSource has been read does not change the
        /// cached image.
        /// </summary>
        public string Avatar { get; set; }
        public byte[] AvatarBytes { get; set; }

        ImageSource avatarSource { get; set; }
        public ImageSource AvatarSource
        {
            get
            {
                if (avatarSource == null)
                {
                    if (AvatarBytes != null && AvatarBytes.Length > 0)
                    {
                        avatarSource = ConvertToImageSource(AvatarBytes);
                    }
                    else if (!string.IsNullOrEmpty(Avatar))
                    {
                        // A relative or malformed Avatar string makes new Uri throw. The result
                        // stays null and later reads try again.
                        try
                        {
                            avatarSource = ImageSource.FromUri(new Uri(Avatar));
                        }
                        catch
                        {
                        }
                    }
                }
                return avatarSource;
            }
            set
            {
                avatarSource = value;
                NotifyPropertyChanged("AvatarSource");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only the AvatarSource setter raises this.
        /// </summary>
        void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
