/*
 * Serves HTTP requests by passing each request's Request and Response objects to
 * BarcodeWeb.Render.
 */
using System.Web;

namespace Calbevan.Barcodes {
	public class BarcodeHandler : IHttpHandler {

    public BarcodeHandler() {
    }

    public virtual bool IsReusable {
      get {
        // True lets ASP.NET reuse one instance across requests; this class holds no fields.
        return true;
      }
    }

    public virtual void ProcessRequest(HttpContext context) {
      BarcodeWeb.Render(context.Request, context.Response);
    }

  }
}
