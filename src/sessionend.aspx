<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Session ended</title></head>
<body><p>Your admin session has ended. Please sign in again.</p></body>
</html>
