<%@ Application Inherits="ASP.global_asax" ClassName="LotteryApplication" Language="C#" %>
