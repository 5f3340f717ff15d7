/*
 * Turns mail data from the server into display text. When a mail carries a nonzero text id with a
 * matching mail config entry, the title, sender and content come from that entry's templates.
 * BuildMailString fills those templates with the mail's string parameters according to the config
 * id. Otherwise the server's own title, sender and content are used unchanged.
 */
using System;
using System.Collections.Generic;
using zenrelin;

public class MailText
{
    public string m_title;
    public string m_sender;
    public string m_content;
}

public class MailContentHelper
{
    public static MailText GetMailContent(SkyWarProto.CSMailBriefInfo brief)
    {
        return GetMailContent(brief.sztitle, brief.szabbcontent, brief.szsender, (int)brief.uitextid, brief.astparams);
    }

    public static MailText GetMailContent(SkyWarProto.CSMailInfo detail, SkyWarProto.CSMailBriefInfo brief)
    {
        // Detailed mails take the sender from the brief record and the full content from the
        // detail.
        return GetMailContent(detail.sztitle, detail.szcontent, brief.szsender, (int)detail.uitextid, detail.astparams);
    }

    public static MailText GetMailContent(string title, string content, string sender, int mail_cfg_id, List<SkyWarProto.CSMailParam> mail_params)
    {
        // A text id of 0, or one with no config entry, falls back to the raw strings.
        if (mail_cfg_id != 0)
        {
            var entry = TCoreSystem<TableLoader>.Instance.GetEntry<ResMailList>(mail_cfg_id) as ResMail;
            if (entry != null)
            {
                return BuildMailString(entry, mail_params);
            }
        }
        return new MailText() { m_title = title, m_sender = sender, m_content = content };
    }

    /// <summary>
    /// 邮件参数:
    /// ----------------
    /// 1,2,3趴窝：分馆名称(哈士奇馆) 队友等级(10000)
    /// 10x趴窝:  图腾名称 简称
    /// 101:挖矿: 矿点id 采集的goodsId 数量
    /// 204,205: 被攻伐的玩家ID,被掠夺的资源类型，被掠夺的资源数量
    /// ./schema_mail.xls
    /// ----------------
    private static MailText BuildMailString(ResMail mail, List<SkyWarProto.CSMailParam> mail_params)
    {
        // The sender always comes from the config entry, and ids matched by none of the branches
        // below return their templates unfilled.
        string title = mail.title;
        string sender = mail.name; //发送人
        string content = mail.content;

        //1,2,3趴窝：分馆名称(哈士奇馆)。邮件抬头：”人生苦短，趴窝即安”；一级标题名称：”请查收XX馆派遣的随从”
        if (mail.ID >= 1 && mail.ID <= 3)
        {
            if (mail_params != null && mail_params.Count > 0)
            {
                int goods_id = 0;
                // If the first parameter is not an integer, the templates are returned without
                // substitution.
                if (Int32.TryParse(mail_params[0].szparam, out goods_id))
                {
                    var goods = new Goods(goods_id, 0);
                    title = TextData.GetText(title, goods.GetName());
                    content = TextData.GetText(content, goods.GetName()); //被掠夺的资源类型其实是分槽的名字
                }
            }
        }
        //101:挖矿: 矿点id 采集的goodsId 数量
        else if (mail.ID == 101)
        {
            // Expects at least four parameters: index 0 is the mine id, 2 the goods id and 3 the
            // amount. int.Parse throws on non-numeric text, and a shorter list throws on indexing.
            int mine_id = int.Parse(mail_params[0].szparam);
            ResMapMine mapMine = TCoreSystem<TableLoader>.Instance.GetEntry<ResMapMineList>(mine_id) as ResMapMine;
            if (mapMine != null)
            {
                title = TextData.GetText(title, mapMine.Name);
            }
            else
            {
                title = TextData.GetText(title, "[null]");
            }

            int goodsId = int.Parse(mail_params[2].szparam);
            content = TextData.GetText(content, UIUtility.GetItemName(goodsId), mail_params[3].szparam);
        }
        //204,205: 被攻伐的玩家ID,被掠夺的资源类型，被掠夺的资源数量
        else if (mail.ID == 204 || mail.ID == 205)
        {
            // Expects at least three parameters: the first fills the title and the next two fill
            // the content.
            string userId = mail_params[0].szparam;
            title = TextData.GetText(title, userId);
            content = TextData.GetText(content, mail_params[1].szparam, mail_params[2].szparam);
        }
        else 
        if (( 100 <= mail.ID && mail.ID <= 299) && mail_params != null && mail_params.Count > 0)
        {
            title = TextData.GetText(title, mail_params[0].szparam);
            content = TextData.GetText(content, mail_params[0].szparam);
        }
        return new MailText() { m_title = title, m_sender = sender, m_content = content };
    }
}
