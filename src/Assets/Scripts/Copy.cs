/*
 * Holds one row of the Copy sheet: an id and its text in eleven languages, filled by the full
 * constructor or left unset by the empty one.
 */
namespace DataTypes {

  public class Copy : DTranslation {
    public Copy ( ) { }
    public Copy ( string id, string en, string de, string es, string zh_CN, string zh_TW, string ja, string ko, string fr, string it, string pt_PT, string ru ) {
      this.id = id;
      this.en = en;
      this.de = de;
      this.es = es;
      this.zh_CN = zh_CN;
      this.zh_TW = zh_TW;
      this.ja = ja;
      this.ko = ko;
      this.fr = fr;
      this.it = it;
      this.pt_PT = pt_PT;
      this.ru = ru;
    }
  }
}
