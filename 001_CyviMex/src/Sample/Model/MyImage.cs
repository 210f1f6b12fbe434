/*
 * Holds one image's id, URL, ranking and raw bytes for data binding, and each setter raises
 * PropertyChanged. UrlImageSource builds its image on first read, prefers the stored bytes over
 * the URL, and caches the result in _UrlImageSource.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using static CyviMex.Helper.Utility;

namespace CyviMex.Sample.Model
{
    public class MyImage : INotifyPropertyChanged
    {
        string _Id { get; set; }
        public string Id
        {
            get { return _Id; }
            set
            {
                _Id = value; NotifyPropertyChanged("Id");
            }
        }
        string _Url { get; set; }
        public string Url
        {
            get { return _Url; }
            set
            {
                _Url = value; NotifyPropertyChanged("Url");
            }
        }
        string _ranking { get; set; }
        public string Ranking
        {
            get { return _ranking; }
            set { _ranking = value; NotifyPropertyChanged("Ranking"); }
        }
        byte[] _ImageBytes { get; set; }
        public byte[] ImageBytes
        {
            get { return _ImageBytes; }
            set
            {
                _ImageBytes = value; NotifyPropertyChanged("ImageBytes");
            }
        }
        ImageSource _UrlImageSource { get; set; }
        /// <summary>
        /// The image is cached once built. Later changes to ImageBytes or Url leave the returned
        /// source unchanged until UrlImageSource itself is assigned. Filling the cache on read
        /// raises no PropertyChanged.
        /// </summary>
        public ImageSource UrlImageSource
        {
            get
            {
                if (_UrlImageSource == null)
                {
                    // Non-empty bytes take priority. A null or zero-length array falls through to
                    // the URL branch.
                    if (_ImageBytes != null && _ImageBytes.Length > 0)
                    {
                        try
                        {
                            _UrlImageSource = ConvertToImageSource(_ImageBytes);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    else if (!string.IsNullOrEmpty(Url))
                    {
                        // new Uri throws on a relative or malformed string. The exception is
                        // swallowed, the cache stays null and the next read tries again.
                        try
                        {
                            _UrlImageSource = ImageSource.FromUri(new Uri(Url));
                        }
                        catch (Exception)
                        {

                        }
                    }
                }


                return _UrlImageSource;
            }
            set
            {
                _UrlImageSource = value; NotifyPropertyChanged("UrlImageSource");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in this class passes its own property name here.
        /// </summary>
        void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
