/*
 * Keeps a set of quantity-range parameters in a Parametros.xml file placed under a caller-supplied
 * directory path. Listar parses every Parametro element into a collection, and Guardar replaces
 * the whole file content with the given collection. Guardar creates the file with an empty root
 * first when it does not exist yet.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;


namespace ShoppingCart.DataAccess
{
    public class ParametroData : Singleton<ParametroData>
    {
        /// <summary>
        /// Root element name used when creating the file and when Guardar looks up the root; Listar
        /// searches descendants and does not rely on it.
        /// </summary>
        private const string Nombre = "Parametros";

        /// <summary>
        /// Saves the empty document at once so the file exists before Guardar fills and saves it
        /// again.
        /// </summary>
        XDocument CrearArchivo(string path)
        {
            XDocument xml = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement(Nombre)
                );

            xml.Save(path);

            return xml;
        }

        public ParametroCollection Listar(string path)
        {
            // Appended with no separator: "C:\data\" gives "C:\data\Parametros.xml", but "C:\data"
            // gives "C:\dataParametros.xml".
            path = path + "Parametros.xml";

            ParametroCollection parametros = new ParametroCollection();

            // A missing file yields an empty collection instead of an error.
            if (File.Exists(path))
            {
                XDocument xml = XDocument.Load(path);

                var elementos = from e in xml.Descendants("Parametro") select e;

                foreach (var elemento in elementos)
                {
                    // CostoAdicional is parsed with the invariant culture, so "2.50" reads as 2.5
                    // under any server culture, matching how the decimal is written.
                    parametros.Add(new Parametro
                    {
                        IdParametro = elemento.Attribute("ID").Value,
                        CantidadMinima = Convert.ToInt32(elemento.Element("CantidadMinima").Value),
                        CantidadMaxima = Convert.ToInt32(elemento.Element("CantidadMaxima").Value),
                        CostoAdicional = Convert.ToDecimal(elemento.Element("CostoAdicional").Value, CultureInfo.InvariantCulture)
                    });
                }
            }

            return parametros;
        }

        public void Guardar(string path, ParametroCollection parametros)
        {
            path = path + "Parametros.xml";

            XDocument xml = File.Exists(path) ? XDocument.Load(path) : CrearArchivo(path);

            // Removes every existing child so the file ends up holding only the given collection;
            // an empty collection leaves an empty root.
            xml.Element(Nombre).RemoveNodes();

            foreach (Parametro item in parametros)
            {
                xml.Element(Nombre).Add(new XElement("Parametro",
                    new XAttribute("ID", item.IdParametro),
                    new XElement("CantidadMinima", item.CantidadMinima),
                    new XElement("CantidadMaxima", item.CantidadMaxima),
                    new XElement("CostoAdicional", item.CostoAdicional)
                ));
            }

            xml.Save(path);
        }
    }
}
