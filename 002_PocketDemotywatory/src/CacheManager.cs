#region

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using PocketDemotywatory.Properties;

#endregion

namespace PocketDemotywatory{
  /// <summary>
  /// Klasa uprawniona do cachowania i zarządzania cache'em na urządzeniu
  /// </summary>
  internal class CacheManager{
    private static readonly char[] InvalidFileNameChars = new[]{'\\', '/', ':', '?', '"', '<', '>', '|'};

    // Singleton i thread-safety
    private static CacheManager _instance;
    private static object _sync = new object();
    private static string _deviceDirectory;
    private static string _cardDirectory;

    /// <summary>
    /// Failures creating either folder are ignored. A missing folder then makes Add save nothing,
    /// Get return null and Clear pass it by.
    /// </summary>
    private CacheManager(){
      _deviceDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + Path.DirectorySeparatorChar +
                         Resources.ApplicationName;
      if (!Directory.Exists(_deviceDirectory)){
        try{
          Directory.CreateDirectory(_deviceDirectory);
        }
        catch{
        }
      } // w razie co nie obsługujemy, po prostu nie użyjemy cache :(

      _cardDirectory = Path.DirectorySeparatorChar + "Storage Card" + Path.DirectorySeparatorChar + Resources.ApplicationName;
      if (!Directory.Exists(_cardDirectory)){
        try{
          Directory.CreateDirectory(_cardDirectory);
        }
        catch{
        }
      } // w razie co nie obsługujemy, po prostu nie użyjemy cache :(
    }

    /// <summary>
    /// The lock ensures only one instance is ever created, even when first reached from several
    /// threads.
    /// </summary>
    internal static CacheManager Common{
      get{
        lock (_sync){
          if (_instance == null){
            _instance = new CacheManager();
          }
          return _instance;
        }
      }
    }

    private string GetDirectory(){
      // The folder is chosen on every call, so changing the setting takes effect at once. Images
      // saved in the other folder are no longer found.
      return SettingsHelper.GetBoolean(SettingsHelper.Keys.CacheOnCard) ? _cardDirectory : _deviceDirectory;
    }

    internal string GetPath(string key){
      return GetDirectory() + Path.DirectorySeparatorChar + key;
    }

    internal void Add(string key, Image image){
      try{
        // Every image is stored as JPEG, whatever its source format.
        image.Save(GetPath(key), ImageFormat.Jpeg);
      }
      catch{
      } // i tak nie dojdziemy czemu
    }

    internal Image Get(string key){
      if (String.IsNullOrEmpty(key)){ return null; }

      string path = GetPath(key);
      if (!File.Exists(path)){ return null; }

      try{
        return new Bitmap(path);
      }
      catch{
        // Zablokowany/uszkodzony/cokolwiek nie tak
        return null;
      }
    }

    internal void Clear(){
      // Clear (na razie) oznacza, że foldery w katalogu są puste
      string[] files = Directory.Exists(_deviceDirectory) ? Directory.GetFiles(_deviceDirectory) : null;
      if (files != null && files.Length > 0){
        foreach (string f in files){
          try{
            File.Delete(f);
          }
          catch{
          }
        }
      }

      files = Directory.Exists(_cardDirectory) ? Directory.GetFiles(_cardDirectory) : null;
      if (files != null && files.Length > 0){
        foreach (string f in files){
          try{
            File.Delete(f);
          }
          catch{
          }
        }
      }
    }
  }
}
