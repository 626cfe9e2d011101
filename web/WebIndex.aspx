<%@ Page Language="C#" Inherits="TelbeTo.AbstractNormalSubWeb" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>不良事件上报系统</title>
</head>
<body>
</body>
</html>
