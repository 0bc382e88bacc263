<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        SendDailyMail.Instance().InitTimer();
    }
</script>
