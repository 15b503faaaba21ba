<%@ Page Language="C#" %>
<%@ Register TagPrefix="bc" Namespace="Calbevan.Barcodes" Assembly="Calbevan.Barcodes" %>
<html>
<body>
	<bc:BarcodeImage id="Barcode1" runat="server" BarcodeType="EAN13" Data="590123412345" BarWidth="2" BarcodeHeight="80" />
</body>
</html>
