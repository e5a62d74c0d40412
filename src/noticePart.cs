/*
 * Fetches the platform's notices over HTTP and shows them in two labels. The close button reports
 * through DPSelectedItem. The download runs as a coroutine started from InitializeComponent, so
 * the labels fill only once the reply arrives.
 */
using AldaRix.GameFramework.Logic;
using System.Collections;
using System.Text;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The notice window: shows the notices of the platform; the close button raises DPSelectedItem ID 1.
/// </summary>
public class noticePart : UserControl
{
    public UILabel TitleLabel;
    public UILabel ContentLabel;
    public GButton CloseBtn;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        CloseBtn.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
        {
            if (DPSelectedItem != null)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 1 });
            }
        };
        StartCoroutine(LoadNotice());
    }

    private IEnumerator LoadNotice()
    {
        // The host comes from the Login_Notice_Address entry of NetVersionXML, and the channel
        // value is fixed.
        string url = string.Format("http://{0}/GameBackend/notice?action=query&channel={1}",
            Global.ReadXmlConfigStr(Global.NetVersionXML, "Login_Notice_Address", "value"), "googleplay");
        WWW www = new WWW(url);
        yield return www;
        ArrayList notices = GCDJson.jsonDecode(www.text) as ArrayList;
        // A reply that does not decode to an ArrayList leaves both labels as they were.
        if (notices == null)
        {
            yield break;
        }
        StringBuilder titles = new StringBuilder();
        StringBuilder contents = new StringBuilder();
        foreach (Hashtable item in notices)
        {
            noticeDate notice = new noticeDate
            {
                title = item["title"] as string,
                content = item["content"] as string,
            };
            // Separators go only between entries: titles "A" and "B" give "A / B", and their
            // contents join on a newline.
            titles.Append(titles.Length > 0 ? " / " : string.Empty).Append(notice.title);
            contents.Append(contents.Length > 0 ? "\n" : string.Empty).Append(notice.content);
        }
        TitleLabel.text = titles.ToString();
        ContentLabel.text = contents.ToString();
    }
}
