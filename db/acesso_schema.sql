-- Tables of the access/parameters database (bpoaceconsig). Loaded by db/setup.sh before db/procedures/Acesso*.sql;
-- CREATE TABLE IF NOT EXISTS so it can be re-run.

-- JSON parameters (IXTEREN.Acesso.BLL.BoParametrosJson): one row per name of IXTEREN.Consig.DML.ParametrosJson
-- (e.g. PRCONSIGAPIQITECH), the value is the JSON of the parameter class. Shared by every product.
CREATE TABLE IF NOT EXISTS PARAMETROSJSON (
    PJNOME          VARCHAR(100) NOT NULL,
    PJVALOR         LONGTEXT     NULL,
    PJDTALTERACAO   DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (PJNOME)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Log level per endpoint (IXTEREN.Acesso.BLL.BoLogAPI, Consig SincronizadorRegrasLogLegadas). API compares
-- without regard to case (collation), NIVEL 0..6.
CREATE TABLE IF NOT EXISTS PARAMETROS_LOG (
    API             VARCHAR(100) NOT NULL,
    NIVEL           INT          NOT NULL,
    PRIMARY KEY (API)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Origins a login works for (IXTEREN.Acesso.BLL.BoOrigemUsuario).
-- OUPRODUTO: int of IXTEREN.Acesso.DML.TiposAcesso.TipoProduto (Basico 0, Consignado 1, Desktop 2, BACKOFFICECONSIG 3);
-- OUTPORIG: TiposAcesso.ConverterTipoOrigem code (P promotora, E empregador, L loja, M matriz);
-- OUSITUACAO: A ativo, I inativo, P pendente.
CREATE TABLE IF NOT EXISTS ORIGEM_USUARIO (
    OUID            INT          NOT NULL AUTO_INCREMENT,
    OUPRODUTO       INT          NOT NULL,
    OULOGIN         VARCHAR(100) NOT NULL,
    OUTPORIG        CHAR(1)      NOT NULL,
    OUCODORIG       VARCHAR(20)  NOT NULL,
    OUDESCRICAO     VARCHAR(200) NOT NULL DEFAULT '',
    OUSITUACAO      CHAR(1)      NOT NULL DEFAULT 'A',
    PRIMARY KEY (OUID),
    UNIQUE KEY UK_ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
