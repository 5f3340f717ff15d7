using Xunit;

// Chat: the main interface's chat bar opens the world channel; a sent message (600) comes back in
// the server's broadcast (605) to the list; an empty one is not sent.
public class ChatTests
{
    [Fact]
    public void ASentMessageComesBackInTheWorldChannelAndAnEmptyOneIsNotSent()
    {
        GameSession.Login(100902);
        GameSession.Run("click major_interface_window(Clone)/panelButtom/chat_tip");
        GameSession.Run("type chat_ui_window(Clone)/panel/bottom/input Hold the line");
        GameSession.Run("click chat_ui_window(Clone)/panel/bottom/btn_send");
        GameSession.Run("wait 1");
        int count = TCoreSystem<ChatSys>.Instance.GetMsgList().Count;
        var last = TCoreSystem<ChatSys>.Instance.GetLastMsg();
        Assert.Equal("Hold the line", last.szContent);
        Assert.Equal(100902u, last.stSenderInfo.uiUid);
        GameSession.Shows("Text \"Hold the line\"", "chat_ui_window(Clone)/panel/scroll_view");

        GameSession.Run("type chat_ui_window(Clone)/panel/bottom/input");
        Assert.DoesNotContain("chat from", GameSession.Run("click chat_ui_window(Clone)/panel/bottom/btn_send") + GameSession.Run("wait 1"));
        Assert.Equal(count, TCoreSystem<ChatSys>.Instance.GetMsgList().Count);
        GameSession.Run("click chat_ui_window(Clone)/panel/btn_close");
    }
}
