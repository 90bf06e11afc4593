<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>VIRTUi cell status</title>
<link rel="stylesheet" href="virtui.css">
</head>
<body>
<h1>Cell status</h1>
<form method="get" action="cellstatus.asp">
Scale <select name="scaleNumber"><option>1</option><option>2</option><option>3</option><option>4</option><option>5</option></select>
<select name="queryType"><%=CELL_STATUS_OPTIONS%></select>
<input type="submit" value="Show">
</form>
<%=CELL_STATUS_TABLE%>
<%=DIAGNOSTIC_STATUS%>
<p><a href="index.htm">Weights</a></p>
</body>
</html>
