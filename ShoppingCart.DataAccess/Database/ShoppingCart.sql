-- ShoppingCart: tablas, procedimientos almacenados y datos iniciales para MariaDB.
-- Cargar en una base vacia: mysql <base> < ShoppingCart.sql
-- Dentro de un procedimiento un parametro oculta a la columna del mismo nombre: las columnas
-- van siempre con el alias de su tabla.
-- Las clases de datos lanzan una excepcion cuando ExecuteNonQuery devuelve 0. MariaDB cuenta
-- para un CALL la suma de las filas de todas sus sentencias (SET no cuenta, SELECT ... INTO si),
-- por eso cada procedimiento de escritura solo tiene sentencias que dan 0 cuando la fila buscada
-- no existe.

SET NAMES utf8mb4;

DROP TABLE IF EXISTS Envio, DetallePedido, Pedido, ProductoDepartamento, Producto, Linea,
    Cliente, Distrito, Provincia, Departamento, Cuenta, Banco, Usuarios, UsuariosRoles;

-- ---------------------------------------------------------------------------------------------
-- Tablas
-- ---------------------------------------------------------------------------------------------

CREATE TABLE Banco (
    IdBanco INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    Descripcion VARCHAR(250) NULL
) DEFAULT CHARSET = utf8mb4;

-- Tipo: la moneda (Enums.Moneda).
CREATE TABLE Cuenta (
    IdCuenta INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdBanco INT NOT NULL,
    Numero VARCHAR(30) NOT NULL,
    Tipo TINYINT UNSIGNED NOT NULL,
    FOREIGN KEY (IdBanco) REFERENCES Banco (IdBanco)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE Departamento (
    IdDepartamento INT NOT NULL PRIMARY KEY,
    Nombre VARCHAR(50) NOT NULL,
    Estado TINYINT(1) NOT NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE Provincia (
    IdProvincia INT NOT NULL PRIMARY KEY,
    IdDepartamento INT NOT NULL,
    Nombre VARCHAR(50) NOT NULL,
    Estado TINYINT(1) NOT NULL,
    FOREIGN KEY (IdDepartamento) REFERENCES Departamento (IdDepartamento)
) DEFAULT CHARSET = utf8mb4;

-- Flete: el costo de envio al distrito.
CREATE TABLE Distrito (
    IdDistrito INT NOT NULL PRIMARY KEY,
    IdProvincia INT NOT NULL,
    Nombre VARCHAR(50) NOT NULL,
    Flete DECIMAL(12,2) NULL,
    Estado TINYINT(1) NOT NULL,
    FOREIGN KEY (IdProvincia) REFERENCES Provincia (IdProvincia)
) DEFAULT CHARSET = utf8mb4;

-- UserID: la clave del usuario de Membership. Eliminado: borrado logico.
CREATE TABLE Cliente (
    IdCliente INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserID CHAR(36) NOT NULL,
    Dni VARCHAR(20) NOT NULL,
    Nombre VARCHAR(100) NOT NULL,
    Apellidos VARCHAR(100) NOT NULL,
    Ruc VARCHAR(20) NULL,
    RazonSocial VARCHAR(150) NULL,
    IdDistrito INT NULL,
    Direccion VARCHAR(250) NULL,
    Email VARCHAR(256) NOT NULL,
    Telefono VARCHAR(30) NULL,
    Celular VARCHAR(30) NULL,
    FechaNacimiento DATETIME NULL,
    Sexo VARCHAR(10) NULL,
    Ocupacion VARCHAR(100) NULL,
    Foto VARCHAR(250) NULL,
    Eliminado TINYINT(1) NOT NULL DEFAULT 0,
    FOREIGN KEY (IdDistrito) REFERENCES Distrito (IdDistrito)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE Linea (
    IdLinea INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    Descripcion VARCHAR(250) NULL,
    Imagen VARCHAR(250) NULL
) DEFAULT CHARSET = utf8mb4;

-- Eliminado: borrado logico.
CREATE TABLE Producto (
    IdProducto INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    Descripcion VARCHAR(500) NULL,
    IdLinea INT NOT NULL,
    Icono VARCHAR(250) NULL,
    Imagen VARCHAR(250) NULL,
    Estado TINYINT(1) NOT NULL,
    Eliminado TINYINT(1) NOT NULL DEFAULT 0,
    FOREIGN KEY (IdLinea) REFERENCES Linea (IdLinea)
) DEFAULT CHARSET = utf8mb4;

-- Precio, stock y estado de un producto en un departamento.
CREATE TABLE ProductoDepartamento (
    IdProducto INT NOT NULL,
    IdDepartamento INT NOT NULL,
    Stock INT NOT NULL,
    Precio DECIMAL(12,2) NOT NULL,
    Estado TINYINT(1) NOT NULL,
    PRIMARY KEY (IdProducto, IdDepartamento),
    FOREIGN KEY (IdProducto) REFERENCES Producto (IdProducto),
    FOREIGN KEY (IdDepartamento) REFERENCES Departamento (IdDepartamento)
) DEFAULT CHARSET = utf8mb4;

-- Documento: Enums.Documento. Estado: Enums.Estado.
CREATE TABLE Pedido (
    IdPedido INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdCliente INT NOT NULL,
    IdDepartamento INT NOT NULL,
    Documento TINYINT UNSIGNED NOT NULL,
    Fecha DATETIME NOT NULL,
    IdCuenta INT NOT NULL,
    NroOperacion VARCHAR(50) NOT NULL,
    FechaOperacion DATETIME NOT NULL,
    Descripcion VARCHAR(500) NULL,
    Estado TINYINT UNSIGNED NOT NULL,
    Autorizador VARCHAR(256) NULL,
    FOREIGN KEY (IdCliente) REFERENCES Cliente (IdCliente),
    FOREIGN KEY (IdDepartamento) REFERENCES Departamento (IdDepartamento),
    FOREIGN KEY (IdCuenta) REFERENCES Cuenta (IdCuenta)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE DetallePedido (
    IdPedido INT NOT NULL,
    IdProducto INT NOT NULL,
    Cantidad INT NOT NULL,
    Precio DECIMAL(12,2) NOT NULL,
    Descuento DECIMAL(12,2) NULL,
    PRIMARY KEY (IdPedido, IdProducto),
    FOREIGN KEY (IdPedido) REFERENCES Pedido (IdPedido),
    FOREIGN KEY (IdProducto) REFERENCES Producto (IdProducto)
) DEFAULT CHARSET = utf8mb4;

-- A lo mas un envio por pedido. Estado: Enums.Estado.
CREATE TABLE Envio (
    IdPedido INT NOT NULL PRIMARY KEY,
    CostoTotal DECIMAL(12,2) NOT NULL,
    CostoDistrito DECIMAL(12,2) NOT NULL,
    CostoAdicional DECIMAL(12,2) NOT NULL,
    FechaEnvio DATETIME NULL,
    IdDistrito INT NOT NULL,
    Direccion VARCHAR(250) NOT NULL,
    Comentario VARCHAR(500) NULL,
    Estado TINYINT UNSIGNED NOT NULL,
    FOREIGN KEY (IdPedido) REFERENCES Pedido (IdPedido),
    FOREIGN KEY (IdDistrito) REFERENCES Distrito (IdDistrito)
) DEFAULT CHARSET = utf8mb4;

-- Usuarios y roles del inicio de sesion (stubs/Membership).
CREATE TABLE Usuarios (
    UserId CHAR(36) NOT NULL PRIMARY KEY,
    UserName VARCHAR(100) NOT NULL UNIQUE,
    Password VARCHAR(128) NOT NULL,
    Email VARCHAR(150) NULL,
    CreationDate DATETIME NOT NULL,
    LastLoginDate DATETIME NOT NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE UsuariosRoles (
    UserName VARCHAR(100) NOT NULL,
    RoleName VARCHAR(50) NOT NULL,
    PRIMARY KEY (UserName, RoleName)
) DEFAULT CHARSET = utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Banco
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectAllBanco()
BEGIN
    SELECT b.IdBanco, b.Nombre, b.Descripcion FROM Banco b ORDER BY b.Nombre;
END //

CREATE OR REPLACE PROCEDURE SelectBanco(IN IdBanco INT)
BEGIN
    SELECT b.IdBanco, b.Nombre, b.Descripcion FROM Banco b WHERE b.IdBanco = IdBanco;
END //

CREATE OR REPLACE PROCEDURE InsertBanco(OUT IdBanco INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(250))
BEGIN
    INSERT INTO Banco (Nombre, Descripcion) VALUES (Nombre, Descripcion);
    SET IdBanco = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdateBanco(IN IdBanco INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(250))
BEGIN
    UPDATE Banco b SET b.Nombre = Nombre, b.Descripcion = Descripcion WHERE b.IdBanco = IdBanco;
END //

-- Las cuentas del banco se van con el; falla entero si un pedido usa una de ellas.
CREATE OR REPLACE PROCEDURE DeleteBanco(IN IdBanco INT)
BEGIN
    DELETE c FROM Cuenta c WHERE c.IdBanco = IdBanco;
    DELETE b FROM Banco b WHERE b.IdBanco = IdBanco;
END //

-- ---------------------------------------------------------------------------------------------
-- Cuenta
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectCuenta(IN IdCuenta INT)
BEGIN
    SELECT c.IdCuenta, c.IdBanco, c.Numero, c.Tipo FROM Cuenta c WHERE c.IdCuenta = IdCuenta;
END //

CREATE OR REPLACE PROCEDURE SelectCuentaByIdBanco(IN IdBanco INT)
BEGIN
    SELECT c.IdCuenta, c.IdBanco, c.Numero, c.Tipo FROM Cuenta c WHERE c.IdBanco = IdBanco ORDER BY c.IdCuenta;
END //

CREATE OR REPLACE PROCEDURE InsertCuenta(OUT IdCuenta INT, IN IdBanco INT, IN Numero VARCHAR(30), IN Tipo TINYINT UNSIGNED)
BEGIN
    INSERT INTO Cuenta (IdBanco, Numero, Tipo) VALUES (IdBanco, Numero, Tipo);
    SET IdCuenta = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdateCuenta(IN IdCuenta INT, IN IdBanco INT, IN Numero VARCHAR(30), IN Tipo TINYINT UNSIGNED)
BEGIN
    UPDATE Cuenta c SET c.IdBanco = IdBanco, c.Numero = Numero, c.Tipo = Tipo WHERE c.IdCuenta = IdCuenta;
END //

CREATE OR REPLACE PROCEDURE DeleteCuenta(IN IdCuenta INT)
BEGIN
    DELETE c FROM Cuenta c WHERE c.IdCuenta = IdCuenta;
END //

CREATE OR REPLACE PROCEDURE DeleteCuentaByIdBanco(IN IdBanco INT)
BEGIN
    DELETE c FROM Cuenta c WHERE c.IdBanco = IdBanco;
END //

-- ---------------------------------------------------------------------------------------------
-- Departamento, Provincia, Distrito
-- ---------------------------------------------------------------------------------------------

-- MostrarTodo: todos; si no, solo los habilitados.
CREATE OR REPLACE PROCEDURE SelectAllDepartamento(IN MostrarTodo TINYINT(1))
BEGIN
    SELECT d.IdDepartamento, d.Nombre, d.Estado FROM Departamento d
    WHERE MostrarTodo OR d.Estado = 1 ORDER BY d.Nombre;
END //

CREATE OR REPLACE PROCEDURE SelectDepartamento(IN IdDepartamento INT)
BEGIN
    SELECT d.IdDepartamento, d.Nombre, d.Estado FROM Departamento d WHERE d.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE InsertDepartamento(IN IdDepartamento INT, IN Nombre VARCHAR(50), IN Estado TINYINT(1))
BEGIN
    INSERT INTO Departamento (IdDepartamento, Nombre, Estado) VALUES (IdDepartamento, Nombre, Estado);
END //

CREATE OR REPLACE PROCEDURE UpdateDepartamento(IN IdDepartamento INT, IN Nombre VARCHAR(50), IN Estado TINYINT(1))
BEGIN
    UPDATE Departamento d SET d.Nombre = Nombre, d.Estado = Estado WHERE d.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE DeleteDepartamento(IN IdDepartamento INT)
BEGIN
    DELETE d FROM Departamento d WHERE d.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE SelectProvincia(IN IdProvincia INT)
BEGIN
    SELECT p.IdProvincia, p.IdDepartamento, p.Nombre, p.Estado FROM Provincia p WHERE p.IdProvincia = IdProvincia;
END //

-- Todas las provincias; ProvinciaManager filtra por Estado.
CREATE OR REPLACE PROCEDURE SelectProvinciaByIdDepartamento(IN IdDepartamento INT)
BEGIN
    SELECT p.IdProvincia, p.IdDepartamento, p.Nombre, p.Estado FROM Provincia p
    WHERE p.IdDepartamento = IdDepartamento ORDER BY p.Nombre;
END //

CREATE OR REPLACE PROCEDURE InsertProvincia(IN IdProvincia INT, IN IdDepartamento INT, IN Nombre VARCHAR(50), IN Estado TINYINT(1))
BEGIN
    INSERT INTO Provincia (IdProvincia, IdDepartamento, Nombre, Estado) VALUES (IdProvincia, IdDepartamento, Nombre, Estado);
END //

CREATE OR REPLACE PROCEDURE UpdateProvincia(IN IdProvincia INT, IN IdDepartamento INT, IN Nombre VARCHAR(50), IN Estado TINYINT(1))
BEGIN
    UPDATE Provincia p SET p.IdDepartamento = IdDepartamento, p.Nombre = Nombre, p.Estado = Estado
    WHERE p.IdProvincia = IdProvincia;
END //

CREATE OR REPLACE PROCEDURE DeleteProvincia(IN IdProvincia INT)
BEGIN
    DELETE p FROM Provincia p WHERE p.IdProvincia = IdProvincia;
END //

CREATE OR REPLACE PROCEDURE DeleteProvinciaByIdDepartamento(IN IdDepartamento INT)
BEGIN
    DELETE p FROM Provincia p WHERE p.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE SelectDistrito(IN IdDistrito INT)
BEGIN
    SELECT d.IdDistrito, d.IdProvincia, d.Nombre, d.Flete, d.Estado FROM Distrito d WHERE d.IdDistrito = IdDistrito;
END //

-- Todos los distritos; DistritoManager filtra por Estado.
CREATE OR REPLACE PROCEDURE SelectDistritoByIdProvincia(IN IdProvincia INT)
BEGIN
    SELECT d.IdDistrito, d.IdProvincia, d.Nombre, d.Flete, d.Estado FROM Distrito d
    WHERE d.IdProvincia = IdProvincia ORDER BY d.Nombre;
END //

CREATE OR REPLACE PROCEDURE InsertDistrito(IN IdDistrito INT, IN IdProvincia INT, IN Nombre VARCHAR(50), IN Flete DECIMAL(12,2), IN Estado TINYINT(1))
BEGIN
    INSERT INTO Distrito (IdDistrito, IdProvincia, Nombre, Flete, Estado) VALUES (IdDistrito, IdProvincia, Nombre, Flete, Estado);
END //

CREATE OR REPLACE PROCEDURE UpdateDistrito(IN IdDistrito INT, IN IdProvincia INT, IN Nombre VARCHAR(50), IN Flete DECIMAL(12,2), IN Estado TINYINT(1))
BEGIN
    UPDATE Distrito d SET d.IdProvincia = IdProvincia, d.Nombre = Nombre, d.Flete = Flete, d.Estado = Estado
    WHERE d.IdDistrito = IdDistrito;
END //

CREATE OR REPLACE PROCEDURE DeleteDistrito(IN IdDistrito INT)
BEGIN
    DELETE d FROM Distrito d WHERE d.IdDistrito = IdDistrito;
END //

CREATE OR REPLACE PROCEDURE DeleteDistritoByIdProvincia(IN IdProvincia INT)
BEGIN
    DELETE d FROM Distrito d WHERE d.IdProvincia = IdProvincia;
END //

-- ---------------------------------------------------------------------------------------------
-- Cliente (borrado logico: las listas y las busquedas por Dni, Ruc y Guid dejan fuera a los
-- eliminados; SelectCliente por id los devuelve, sus pedidos siguen existiendo)
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectAllCliente()
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.Eliminado = 0 ORDER BY c.Apellidos, c.Nombre;
END //

CREATE OR REPLACE PROCEDURE SelectCliente(IN IdCliente INT)
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.IdCliente = IdCliente;
END //

CREATE OR REPLACE PROCEDURE SelectClientePorDni(IN Dni VARCHAR(20))
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.Dni = Dni AND c.Eliminado = 0 ORDER BY c.IdCliente;
END //

CREATE OR REPLACE PROCEDURE SelectClientePorRuc(IN Ruc VARCHAR(20))
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.Ruc = Ruc AND c.Eliminado = 0 ORDER BY c.IdCliente;
END //

CREATE OR REPLACE PROCEDURE SelectClientePorGuid(IN GuidID CHAR(36))
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.UserID = GuidID AND c.Eliminado = 0 ORDER BY c.IdCliente;
END //

CREATE OR REPLACE PROCEDURE SelectClienteByIdDistrito(IN IdDistrito INT)
BEGIN
    SELECT c.IdCliente, c.UserID, c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion,
           c.Email, c.Telefono, c.Celular, c.FechaNacimiento, c.Sexo, c.Ocupacion, c.Foto
    FROM Cliente c WHERE c.IdDistrito = IdDistrito AND c.Eliminado = 0 ORDER BY c.Apellidos, c.Nombre;
END //

CREATE OR REPLACE PROCEDURE InsertCliente(OUT IdCliente INT, IN UserID CHAR(36), IN Dni VARCHAR(20), IN Nombre VARCHAR(100),
    IN Apellidos VARCHAR(100), IN Ruc VARCHAR(20), IN RazonSocial VARCHAR(150), IN IdDistrito INT, IN Direccion VARCHAR(250),
    IN Email VARCHAR(256), IN Telefono VARCHAR(30), IN Celular VARCHAR(30), IN FechaNacimiento DATETIME, IN Sexo VARCHAR(10),
    IN Ocupacion VARCHAR(100), IN Foto VARCHAR(250))
BEGIN
    INSERT INTO Cliente (UserID, Dni, Nombre, Apellidos, Ruc, RazonSocial, IdDistrito, Direccion, Email, Telefono, Celular,
                         FechaNacimiento, Sexo, Ocupacion, Foto)
    VALUES (UserID, Dni, Nombre, Apellidos, Ruc, RazonSocial, IdDistrito, Direccion, Email, Telefono, Celular,
            FechaNacimiento, Sexo, Ocupacion, Foto);
    SET IdCliente = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdateCliente(IN IdCliente INT, IN UserID CHAR(36), IN Dni VARCHAR(20), IN Nombre VARCHAR(100),
    IN Apellidos VARCHAR(100), IN Ruc VARCHAR(20), IN RazonSocial VARCHAR(150), IN IdDistrito INT, IN Direccion VARCHAR(250),
    IN Email VARCHAR(256), IN Telefono VARCHAR(30), IN Celular VARCHAR(30), IN FechaNacimiento DATETIME, IN Sexo VARCHAR(10),
    IN Ocupacion VARCHAR(100), IN Foto VARCHAR(250))
BEGIN
    UPDATE Cliente c SET c.UserID = UserID, c.Dni = Dni, c.Nombre = Nombre, c.Apellidos = Apellidos, c.Ruc = Ruc,
        c.RazonSocial = RazonSocial, c.IdDistrito = IdDistrito, c.Direccion = Direccion, c.Email = Email,
        c.Telefono = Telefono, c.Celular = Celular, c.FechaNacimiento = FechaNacimiento, c.Sexo = Sexo,
        c.Ocupacion = Ocupacion, c.Foto = Foto
    WHERE c.IdCliente = IdCliente AND c.Eliminado = 0;
END //

CREATE OR REPLACE PROCEDURE DeleteCliente(IN IdCliente INT)
BEGIN
    UPDATE Cliente c SET c.Eliminado = 1 WHERE c.IdCliente = IdCliente AND c.Eliminado = 0;
END //

CREATE OR REPLACE PROCEDURE DeleteClienteByIdDistrito(IN IdDistrito INT)
BEGIN
    UPDATE Cliente c SET c.Eliminado = 1 WHERE c.IdDistrito = IdDistrito AND c.Eliminado = 0;
END //

-- ---------------------------------------------------------------------------------------------
-- Linea
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectAllLinea()
BEGIN
    SELECT l.IdLinea, l.Nombre, l.Descripcion, l.Imagen FROM Linea l ORDER BY l.Nombre;
END //

CREATE OR REPLACE PROCEDURE SelectLinea(IN IdLinea INT)
BEGIN
    SELECT l.IdLinea, l.Nombre, l.Descripcion, l.Imagen FROM Linea l WHERE l.IdLinea = IdLinea;
END //

CREATE OR REPLACE PROCEDURE InsertLinea(OUT IdLinea INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(250), IN Imagen VARCHAR(250))
BEGIN
    INSERT INTO Linea (Nombre, Descripcion, Imagen) VALUES (Nombre, Descripcion, Imagen);
    SET IdLinea = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdateLinea(IN IdLinea INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(250), IN Imagen VARCHAR(250))
BEGIN
    UPDATE Linea l SET l.Nombre = Nombre, l.Descripcion = Descripcion, l.Imagen = Imagen WHERE l.IdLinea = IdLinea;
END //

CREATE OR REPLACE PROCEDURE DeleteLinea(IN IdLinea INT)
BEGIN
    DELETE l FROM Linea l WHERE l.IdLinea = IdLinea;
END //

-- ---------------------------------------------------------------------------------------------
-- Producto (borrado logico: las listas dejan fuera a los eliminados; SelectProducto por id los
-- devuelve, las lineas de pedidos pasados los leen)
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectAllProducto()
BEGIN
    SELECT p.IdProducto, p.Nombre, p.Descripcion, p.IdLinea, p.Icono, p.Imagen, p.Estado FROM Producto p
    WHERE p.Eliminado = 0 ORDER BY p.Nombre;
END //

CREATE OR REPLACE PROCEDURE SelectProducto(IN IdProducto INT)
BEGIN
    SELECT p.IdProducto, p.Nombre, p.Descripcion, p.IdLinea, p.Icono, p.Imagen, p.Estado FROM Producto p
    WHERE p.IdProducto = IdProducto;
END //

CREATE OR REPLACE PROCEDURE SelectProductoByIdLinea(IN IdLinea INT)
BEGIN
    SELECT p.IdProducto, p.Nombre, p.Descripcion, p.IdLinea, p.Icono, p.Imagen, p.Estado FROM Producto p
    WHERE p.IdLinea = IdLinea AND p.Eliminado = 0 ORDER BY p.Nombre;
END //

CREATE OR REPLACE PROCEDURE InsertProducto(OUT IdProducto INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(500), IN IdLinea INT,
    IN Icono VARCHAR(250), IN Imagen VARCHAR(250), IN Estado TINYINT(1))
BEGIN
    INSERT INTO Producto (Nombre, Descripcion, IdLinea, Icono, Imagen, Estado)
    VALUES (Nombre, Descripcion, IdLinea, Icono, Imagen, Estado);
    SET IdProducto = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdateProducto(IN IdProducto INT, IN Nombre VARCHAR(100), IN Descripcion VARCHAR(500), IN IdLinea INT,
    IN Icono VARCHAR(250), IN Imagen VARCHAR(250), IN Estado TINYINT(1))
BEGIN
    UPDATE Producto p SET p.Nombre = Nombre, p.Descripcion = Descripcion, p.IdLinea = IdLinea, p.Icono = Icono,
        p.Imagen = Imagen, p.Estado = Estado
    WHERE p.IdProducto = IdProducto AND p.Eliminado = 0;
END //

CREATE OR REPLACE PROCEDURE DeleteProducto(IN IdProducto INT)
BEGIN
    UPDATE Producto p SET p.Eliminado = 1 WHERE p.IdProducto = IdProducto AND p.Eliminado = 0;
END //

CREATE OR REPLACE PROCEDURE DeleteProductoByIdLinea(IN IdLinea INT)
BEGIN
    UPDATE Producto p SET p.Eliminado = 1 WHERE p.IdLinea = IdLinea AND p.Eliminado = 0;
END //

-- ---------------------------------------------------------------------------------------------
-- ProductoDepartamento (precio y stock por departamento)
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectProductoDepartamento(IN IdProducto INT, IN IdDepartamento INT)
BEGIN
    SELECT pd.IdProducto, pd.IdDepartamento, pd.Stock, pd.Precio, pd.Estado FROM ProductoDepartamento pd
    WHERE pd.IdProducto = IdProducto AND pd.IdDepartamento = IdDepartamento;
END //

-- Los productos a la venta en el departamento, con el precio y el stock de alli.
CREATE OR REPLACE PROCEDURE SelectProductoDepartamentoByIdDepartamento(IN IdDepartamento INT)
BEGIN
    SELECT p.IdProducto, p.Nombre, p.Descripcion, p.IdLinea, p.Icono, p.Imagen, pd.Stock, pd.Precio, pd.Estado
    FROM ProductoDepartamento pd JOIN Producto p ON p.IdProducto = pd.IdProducto
    WHERE pd.IdDepartamento = IdDepartamento AND pd.Estado = 1 AND p.Estado = 1 AND p.Eliminado = 0
    ORDER BY p.Nombre;
END //

-- Una fila por departamento; sin fila guardada: precio y stock 0, no habilitado.
CREATE OR REPLACE PROCEDURE SelectProductoDepartamentoByIdProducto(IN IdProducto INT)
BEGIN
    SELECT d.IdDepartamento, d.Nombre,
           COALESCE(pd.Stock, 0) AS Stock, COALESCE(pd.Precio, 0) AS Precio, COALESCE(pd.Estado, 0) AS Estado
    FROM Departamento d
    LEFT JOIN ProductoDepartamento pd ON pd.IdDepartamento = d.IdDepartamento AND pd.IdProducto = IdProducto
    ORDER BY d.Nombre;
END //

-- Inserta o reemplaza: Admin/Precios.aspx guarda todas las filas cada vez.
CREATE OR REPLACE PROCEDURE InsertProductoDepartamento(IN IdProducto INT, IN IdDepartamento INT, IN Stock INT,
    IN Precio DECIMAL(12,2), IN Estado TINYINT(1))
BEGIN
    REPLACE INTO ProductoDepartamento (IdProducto, IdDepartamento, Stock, Precio, Estado)
    VALUES (IdProducto, IdDepartamento, Stock, Precio, Estado);
END //

CREATE OR REPLACE PROCEDURE UpdateProductoDepartamento(IN IdProducto INT, IN IdDepartamento INT, IN Stock INT,
    IN Precio DECIMAL(12,2), IN Estado TINYINT(1))
BEGIN
    UPDATE ProductoDepartamento pd SET pd.Stock = Stock, pd.Precio = Precio, pd.Estado = Estado
    WHERE pd.IdProducto = IdProducto AND pd.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE DeleteProductoDepartamento(IN IdProducto INT, IN IdDepartamento INT)
BEGIN
    DELETE pd FROM ProductoDepartamento pd WHERE pd.IdProducto = IdProducto AND pd.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE DeleteProductoDepartamentoByIdDepartamento(IN IdDepartamento INT)
BEGIN
    DELETE pd FROM ProductoDepartamento pd WHERE pd.IdDepartamento = IdDepartamento;
END //

CREATE OR REPLACE PROCEDURE DeleteProductoDepartamentoByIdProducto(IN IdProducto INT)
BEGIN
    DELETE pd FROM ProductoDepartamento pd WHERE pd.IdProducto = IdProducto;
END //

-- ---------------------------------------------------------------------------------------------
-- Pedido
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectPedido(IN IdPedido INT)
BEGIN
    SELECT p.IdPedido, p.IdCliente, p.IdDepartamento, p.Documento, p.Fecha, p.IdCuenta, p.NroOperacion,
           p.FechaOperacion, p.Descripcion, p.Estado, p.Autorizador
    FROM Pedido p WHERE p.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE SelectPedidoByIdCliente(IN IdCliente INT)
BEGIN
    SELECT p.IdPedido, p.IdCliente, p.IdDepartamento, p.Documento, p.Fecha, p.IdCuenta, p.NroOperacion,
           p.FechaOperacion, p.Descripcion, p.Estado, p.Autorizador
    FROM Pedido p WHERE p.IdCliente = IdCliente ORDER BY p.IdPedido DESC;
END //

CREATE OR REPLACE PROCEDURE SelectPedidoByIdDepartamento(IN IdDepartamento INT)
BEGIN
    SELECT p.IdPedido, p.IdCliente, p.IdDepartamento, p.Documento, p.Fecha, p.IdCuenta, p.NroOperacion,
           p.FechaOperacion, p.Descripcion, p.Estado, p.Autorizador
    FROM Pedido p WHERE p.IdDepartamento = IdDepartamento ORDER BY p.IdPedido DESC;
END //

-- Pedidos del departamento en el estado dado; IdCliente 0: de todos los clientes.
CREATE OR REPLACE PROCEDURE SearchPedido(IN IdDepartamento INT, IN IdCliente INT, IN Estado TINYINT UNSIGNED)
BEGIN
    SELECT p.IdPedido, p.IdCliente, p.IdDepartamento, p.Documento, p.Fecha, p.IdCuenta, p.NroOperacion,
           p.FechaOperacion, p.Descripcion, p.Estado, p.Autorizador
    FROM Pedido p
    WHERE p.IdDepartamento = IdDepartamento AND (IdCliente = 0 OR p.IdCliente = IdCliente) AND p.Estado = Estado
    ORDER BY p.IdPedido DESC;
END //

CREATE OR REPLACE PROCEDURE InsertPedido(OUT IdPedido INT, IN IdCliente INT, IN IdDepartamento INT, IN Documento TINYINT UNSIGNED,
    IN Fecha DATETIME, IN IdCuenta INT, IN NroOperacion VARCHAR(50), IN FechaOperacion DATETIME, IN Descripcion VARCHAR(500),
    IN Estado TINYINT UNSIGNED, IN Autorizador VARCHAR(256))
BEGIN
    INSERT INTO Pedido (IdCliente, IdDepartamento, Documento, Fecha, IdCuenta, NroOperacion, FechaOperacion, Descripcion,
                        Estado, Autorizador)
    VALUES (IdCliente, IdDepartamento, Documento, Fecha, IdCuenta, NroOperacion, FechaOperacion, Descripcion,
            Estado, Autorizador);
    SET IdPedido = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE UpdatePedido(IN IdPedido INT, IN IdCliente INT, IN IdDepartamento INT, IN Documento TINYINT UNSIGNED,
    IN Fecha DATETIME, IN IdCuenta INT, IN NroOperacion VARCHAR(50), IN FechaOperacion DATETIME, IN Descripcion VARCHAR(500),
    IN Estado TINYINT UNSIGNED, IN Autorizador VARCHAR(256))
BEGIN
    UPDATE Pedido p SET p.IdCliente = IdCliente, p.IdDepartamento = IdDepartamento, p.Documento = Documento, p.Fecha = Fecha,
        p.IdCuenta = IdCuenta, p.NroOperacion = NroOperacion, p.FechaOperacion = FechaOperacion,
        p.Descripcion = Descripcion, p.Estado = Estado, p.Autorizador = Autorizador
    WHERE p.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE UpdateEstadoPedido(IN IdPedido INT, IN Estado TINYINT UNSIGNED, IN Autorizador VARCHAR(256))
BEGIN
    UPDATE Pedido p SET p.Estado = Estado, p.Autorizador = Autorizador WHERE p.IdPedido = IdPedido;
END //

-- El pedido se va con sus lineas y su envio.
CREATE OR REPLACE PROCEDURE DeletePedido(IN IdPedido INT)
BEGIN
    DELETE dp FROM DetallePedido dp WHERE dp.IdPedido = IdPedido;
    DELETE e FROM Envio e WHERE e.IdPedido = IdPedido;
    DELETE p FROM Pedido p WHERE p.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE DeletePedidoByIdCliente(IN IdCliente INT)
BEGIN
    DELETE dp FROM DetallePedido dp JOIN Pedido p ON p.IdPedido = dp.IdPedido WHERE p.IdCliente = IdCliente;
    DELETE e FROM Envio e JOIN Pedido p ON p.IdPedido = e.IdPedido WHERE p.IdCliente = IdCliente;
    DELETE p FROM Pedido p WHERE p.IdCliente = IdCliente;
END //

CREATE OR REPLACE PROCEDURE DeletePedidoByIdDepartamento(IN IdDepartamento INT)
BEGIN
    DELETE dp FROM DetallePedido dp JOIN Pedido p ON p.IdPedido = dp.IdPedido WHERE p.IdDepartamento = IdDepartamento;
    DELETE e FROM Envio e JOIN Pedido p ON p.IdPedido = e.IdPedido WHERE p.IdDepartamento = IdDepartamento;
    DELETE p FROM Pedido p WHERE p.IdDepartamento = IdDepartamento;
END //

-- ---------------------------------------------------------------------------------------------
-- DetallePedido
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectDetallePedido(IN IdPedido INT, IN IdProducto INT)
BEGIN
    SELECT dp.IdPedido, dp.IdProducto, dp.Cantidad, dp.Precio, dp.Descuento FROM DetallePedido dp
    WHERE dp.IdPedido = IdPedido AND dp.IdProducto = IdProducto;
END //

CREATE OR REPLACE PROCEDURE SelectDetallePedidoByIdPedido(IN IdPedido INT)
BEGIN
    SELECT dp.IdPedido, dp.IdProducto, dp.Cantidad, dp.Precio, dp.Descuento FROM DetallePedido dp
    WHERE dp.IdPedido = IdPedido ORDER BY dp.IdProducto;
END //

CREATE OR REPLACE PROCEDURE SelectDetallePedidoByIdProducto(IN IdProducto INT)
BEGIN
    SELECT dp.IdPedido, dp.IdProducto, dp.Cantidad, dp.Precio, dp.Descuento FROM DetallePedido dp
    WHERE dp.IdProducto = IdProducto ORDER BY dp.IdPedido;
END //

CREATE OR REPLACE PROCEDURE InsertDetallePedido(IN IdPedido INT, IN IdProducto INT, IN Cantidad INT, IN Precio DECIMAL(12,2),
    IN Descuento DECIMAL(12,2))
BEGIN
    INSERT INTO DetallePedido (IdPedido, IdProducto, Cantidad, Precio, Descuento)
    VALUES (IdPedido, IdProducto, Cantidad, Precio, Descuento);
END //

CREATE OR REPLACE PROCEDURE UpdateDetallePedido(IN IdPedido INT, IN IdProducto INT, IN Cantidad INT, IN Precio DECIMAL(12,2),
    IN Descuento DECIMAL(12,2))
BEGIN
    UPDATE DetallePedido dp SET dp.Cantidad = Cantidad, dp.Precio = Precio, dp.Descuento = Descuento
    WHERE dp.IdPedido = IdPedido AND dp.IdProducto = IdProducto;
END //

CREATE OR REPLACE PROCEDURE DeleteDetallePedido(IN IdPedido INT, IN IdProducto INT)
BEGIN
    DELETE dp FROM DetallePedido dp WHERE dp.IdPedido = IdPedido AND dp.IdProducto = IdProducto;
END //

CREATE OR REPLACE PROCEDURE DeleteDetallePedidoByIdPedido(IN IdPedido INT)
BEGIN
    DELETE dp FROM DetallePedido dp WHERE dp.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE DeleteDetallePedidoByIdProducto(IN IdProducto INT)
BEGIN
    DELETE dp FROM DetallePedido dp WHERE dp.IdProducto = IdProducto;
END //

-- ---------------------------------------------------------------------------------------------
-- Envio
-- ---------------------------------------------------------------------------------------------

CREATE OR REPLACE PROCEDURE SelectEnvio(IN IdPedido INT)
BEGIN
    SELECT e.IdPedido, e.CostoTotal, e.CostoDistrito, e.CostoAdicional, e.FechaEnvio, e.IdDistrito, e.Direccion,
           e.Comentario, e.Estado
    FROM Envio e WHERE e.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE InsertEnvio(IN IdPedido INT, IN CostoTotal DECIMAL(12,2), IN CostoDistrito DECIMAL(12,2),
    IN CostoAdicional DECIMAL(12,2), IN FechaEnvio DATETIME, IN IdDistrito INT, IN Direccion VARCHAR(250),
    IN Comentario VARCHAR(500), IN Estado TINYINT UNSIGNED)
BEGIN
    INSERT INTO Envio (IdPedido, CostoTotal, CostoDistrito, CostoAdicional, FechaEnvio, IdDistrito, Direccion, Comentario, Estado)
    VALUES (IdPedido, CostoTotal, CostoDistrito, CostoAdicional, FechaEnvio, IdDistrito, Direccion, Comentario, Estado);
END //

CREATE OR REPLACE PROCEDURE UpdateEnvio(IN IdPedido INT, IN CostoTotal DECIMAL(12,2), IN CostoDistrito DECIMAL(12,2),
    IN CostoAdicional DECIMAL(12,2), IN FechaEnvio DATETIME, IN IdDistrito INT, IN Direccion VARCHAR(250),
    IN Comentario VARCHAR(500), IN Estado TINYINT UNSIGNED)
BEGIN
    UPDATE Envio e SET e.CostoTotal = CostoTotal, e.CostoDistrito = CostoDistrito, e.CostoAdicional = CostoAdicional,
        e.FechaEnvio = FechaEnvio, e.IdDistrito = IdDistrito, e.Direccion = Direccion, e.Comentario = Comentario,
        e.Estado = Estado
    WHERE e.IdPedido = IdPedido;
END //

CREATE OR REPLACE PROCEDURE DeleteEnvio(IN IdPedido INT)
BEGIN
    DELETE e FROM Envio e WHERE e.IdPedido = IdPedido;
END //

DELIMITER ;

-- ---------------------------------------------------------------------------------------------
-- Datos iniciales (ubigeo del INEI; ninguna pagina crea departamentos, provincias ni distritos)
-- ---------------------------------------------------------------------------------------------

INSERT INTO Departamento (IdDepartamento, Nombre, Estado) VALUES
    (4, 'Arequipa', 1),
    (8, 'Cusco', 1),
    (15, 'Lima', 1);

INSERT INTO Provincia (IdProvincia, IdDepartamento, Nombre, Estado) VALUES
    (401, 4, 'Arequipa', 1),
    (801, 8, 'Cusco', 1),
    (1501, 15, 'Lima', 1),
    (1505, 15, 'Cañete', 1);

INSERT INTO Distrito (IdDistrito, IdProvincia, Nombre, Flete, Estado) VALUES
    (40101, 401, 'Arequipa', 15.00, 1),
    (40103, 401, 'Cayma', 18.00, 1),
    (80101, 801, 'Cusco', 20.00, 1),
    (80108, 801, 'Wanchaq', 22.00, 1),
    (150101, 1501, 'Lima', 10.00, 1),
    (150122, 1501, 'Miraflores', 12.00, 1),
    (150131, 1501, 'San Isidro', 12.00, 1),
    (150501, 1505, 'San Vicente de Cañete', 25.00, 1);

INSERT INTO Linea (IdLinea, Nombre, Descripcion, Imagen) VALUES
    (1, 'Cafés', 'Café peruano tostado y molido', NULL);

INSERT INTO Producto (IdProducto, Nombre, Descripcion, IdLinea, Icono, Imagen, Estado) VALUES
    (1, 'Café de Chanchamayo 250 g', 'Café tostado y molido de Junín', 1, NULL, NULL, 1),
    (2, 'Café de Quillabamba 500 g', 'Café tostado en grano del Cusco', 1, NULL, NULL, 1);

INSERT INTO ProductoDepartamento (IdProducto, IdDepartamento, Stock, Precio, Estado) VALUES
    (1, 15, 100, 18.50, 1),
    (1, 4, 50, 19.00, 1),
    (1, 8, 40, 19.50, 1),
    (2, 15, 60, 32.00, 1),
    (2, 8, 80, 30.00, 1);

INSERT INTO Banco (IdBanco, Nombre, Descripcion) VALUES
    (1, 'Banco de Crédito del Perú', 'Depósito en cuenta de ahorros');

INSERT INTO Cuenta (IdCuenta, IdBanco, Numero, Tipo) VALUES
    (1, 1, '191-12345678-0-01', 0);

-- El administrador inicial.
INSERT INTO Usuarios (UserId, UserName, Password, Email, CreationDate, LastLoginDate) VALUES
    ('6f1c2d3e-4b5a-4c6d-8e7f-9a0b1c2d3e4f', 'admin', 'admin123', 'admin@shoppingcart.localhost', NOW(), NOW());

INSERT INTO UsuariosRoles (UserName, RoleName) VALUES
    ('admin', 'Administrador');
