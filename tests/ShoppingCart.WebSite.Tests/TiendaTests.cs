using Xunit;

namespace ShoppingCart.WebSite.Tests
{
    public class TiendaTests
    {
        [Fact]
        public void AdministradorIngresaYLlegaAlPanel()
        {
            var navegador = new Navegador();
            navegador.Ingresar("admin", "admin123");
            Assert.EndsWith("/Admin/Default.aspx", navegador.Url);
        }
    }
}
