-- Tables of the main database (bpoconsig). Loaded by db/setup.sh before db/procedures/*.sql; use CREATE TABLE IF NOT EXISTS so it can be re-run.

-- IXTEREN.Back
-- Back-office tables read by IXTEREN.Back.BLL (procedures in db/procedures/Back.sql).

-- Financial histories (release codes). HFTPHIST: TiposBack.TipoHistoricoLiberacao code (C credito, D debito, L liquidacao).
CREATE TABLE IF NOT EXISTS BACK_HISTORICO_FINANCEIRO (
    HFCODHIST       INT          NOT NULL,
    HFDESCRICAO     VARCHAR(200) NOT NULL DEFAULT '',
    HFTPHIST        CHAR(1)      NOT NULL DEFAULT '',
    PRIMARY KEY (HFCODHIST)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Restricted CPFs (11 digits, no punctuation): a CPF listed here may not start a proposal.
CREATE TABLE IF NOT EXISTS BACK_LISTA_RESTRITIVA (
    LRCPF           CHAR(11)     NOT NULL,
    LRMOTIVO        VARCHAR(200) NOT NULL DEFAULT '',
    LRDTINCLUSAO    DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (LRCPF)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Credit modalities. MOBASECLCJR: interest-calculation base code given to IXTEREN.Calculos.Juros.ConverterBaseClcJr (e.g. 'CL').
CREATE TABLE IF NOT EXISTS BACK_MODALIDADE (
    MOCODMOD        INT          NOT NULL,
    MODESCRICAO     VARCHAR(200) NOT NULL DEFAULT '',
    MOBASECLCJR     VARCHAR(10)  NOT NULL DEFAULT '',
    PRIMARY KEY (MOCODMOD)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Back-office operations (contracts). OPCPF: 11 digits; OPTPPROP: proposal type number (TiposBack/TiposConsig TipoProposta);
-- OPTAXA: monthly rate in percent.
CREATE TABLE IF NOT EXISTS BACK_OPERACAO (
    OPNROPER        INT           NOT NULL AUTO_INCREMENT,
    OPNRPROP        INT           NOT NULL DEFAULT 0,
    OPCPF           CHAR(11)      NOT NULL,
    OPTPPROP        INT           NOT NULL,
    OPDTBASE        DATE          NOT NULL,
    OPVLRFIN        DECIMAL(15,2) NOT NULL DEFAULT 0,
    OPTAXA          DECIMAL(9,4)  NOT NULL DEFAULT 0,
    PRIMARY KEY (OPNROPER),
    KEY IX_BACK_OPERACAO_CPF (OPCPF, OPTPPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Instalments of the operations; PCDTPAGTO NULL while unpaid.
CREATE TABLE IF NOT EXISTS BACK_PARCELA (
    PCNROPER        INT           NOT NULL,
    PCNRPARC        INT           NOT NULL,
    PCDTVCTO        DATE          NOT NULL,
    PCVLRPARC       DECIMAL(15,2) NOT NULL,
    PCDTPAGTO       DATE          NULL,
    PRIMARY KEY (PCNROPER, PCNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Back-office services queued for a proposal (e.g. TiposBack.TipoServico.Aprovacao_Automatica = 1).
CREATE TABLE IF NOT EXISTS BACK_SERVICO (
    SVID            INT           NOT NULL AUTO_INCREMENT,
    SVTPSERV        INT           NOT NULL,
    SVNRPROP        INT           NOT NULL,
    SVDTSERV        DATETIME      NOT NULL,
    SVCODACAO       VARCHAR(20)   NOT NULL DEFAULT '',
    SVSITUACAO      VARCHAR(5)    NOT NULL DEFAULT '',
    SVPARAMETRO     VARCHAR(500)  NOT NULL DEFAULT '',
    SVOBSERVACAO    VARCHAR(1000) NOT NULL DEFAULT '',
    SVPRIORIDADE    INT           NOT NULL DEFAULT 0,
    SVLOGIN         VARCHAR(100)  NOT NULL DEFAULT '',
    SVDTINCLUSAO    DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (SVID),
    KEY IX_BACK_SERVICO_PROP (SVNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
