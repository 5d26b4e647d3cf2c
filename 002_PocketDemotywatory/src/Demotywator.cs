using System;

namespace PocketDemotywatory{
  /// <summary>
  /// Informacje o poszczególnych demotywatorach
  /// </summary>
  public class Demotywator{
    private long _id;
    /// <summary>
    /// Indentyfikator demotywatora (Id)
    /// </summary>
    public long Id{
      get{ return _id; }
      set{ _id = value; }
    }
    private string _title;
    /// <summary>
    /// Tytuł demotywatora (Title)
    /// </summary>
    public string Title{
      get{ return _title; }
      set{ _title = value; }
    }
    private Uri _pictureBig;
    /// <summary>
    /// Adres sieciowy dodużego demotywatora (Picture_1000)
    /// </summary>
    public Uri PictureBig{
      get{ return _pictureBig; }
      set{ _pictureBig = value; }
    }
    private Uri _pictureThumb;
    /// <summary>
    /// Adres sieciowy demotywatora (Picture_400)
    /// </summary>
    public Uri PictureThumb{
      get{ return _pictureThumb; }
      set{ _pictureThumb = value; }
    }
    /// <summary>
    /// Posters match by Id alone, and only when both objects are of exactly the same type.
    /// </summary>
    public override bool Equals(object obj){
      if (obj == null || GetType() != obj.GetType())
        return false;

      var d = (Demotywator) obj;
      return (_id == d.Id);
    }

    /// <summary>
    /// The long Id is truncated to int, so ids 1 and 4294967297 share hash 1. Equal ids still
    /// always give equal hashes.
    /// </summary>
    public override int GetHashCode(){
      return (int) _id;
    }
  }
}
