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

-- IXTEREN.Consig proposals (DispatcherProposta; procedures in db/procedures/DispatcherProposta.sql).
-- Codes as TiposConsig writes them: PRORIGEM OrigemProposta DefaultValue (e.g. 'UCCONSIGNADO'); PRTPPROP
-- ConverterTipoProposta number; flags 'S'/'N'; PRAUTENTICACAOFORMALIZACAO ConverterTipoAutenticacaoFormalizacao
-- ('PADRAO', 'TOKEN', ..., 'N'); PRTPFORMALIZ 'F'/'D'; PRTPENVFORMALIZ 'SMS'/'WHATS'. PRCODEST: the pipeline
-- (ESTEIRA.ETCODEST) the proposal runs on. Dates not yet known hold 2079-06-06 (Constantes.DataIndeterminada).
CREATE TABLE IF NOT EXISTS PROPOSTA (
    PRNRPROP              INT           NOT NULL AUTO_INCREMENT,
    PRORIGEM              VARCHAR(30)   NOT NULL DEFAULT 'NAODEFINIDO',
    PRTPPROP              INT           NOT NULL DEFAULT 0,
    PRDTBASE              DATETIME      NOT NULL,
    PRCODCLI              INT           NOT NULL DEFAULT 0,
    PRCODPROP             INT           NOT NULL DEFAULT 0,
    PRCODEST              INT           NOT NULL DEFAULT 0,
    PRVLRSOL              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRIOF              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRFIN              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRQTDPARC             INT           NOT NULL DEFAULT 0,
    PRVLRPARC             DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRBRUTO            DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRLIQ              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRCOMPRA           DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRREFIN            DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRDSP              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRTC               DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRSEG              DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRCODSEG              INT           NOT NULL DEFAULT 0,
    PRVLRCMSS             DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRTXCLAM              DOUBLE        NOT NULL DEFAULT 0,
    PRTXCLAA              DOUBLE        NOT NULL DEFAULT 0,
    PRTXAPAM              DOUBLE        NOT NULL DEFAULT 0,
    PRTXAPAA              DOUBLE        NOT NULL DEFAULT 0,
    PRTXNOMAM             DOUBLE        NOT NULL DEFAULT 0,
    PRTXNOMAA             DOUBLE        NOT NULL DEFAULT 0,
    PRTXCETAM             DOUBLE        NOT NULL DEFAULT 0,
    PRTXCETAA             DOUBLE        NOT NULL DEFAULT 0,
    PRCOEFICIENTE         DOUBLE        NOT NULL DEFAULT 0,
    PRTXCESS              DOUBLE        NOT NULL DEFAULT 0,
    PRCODBANCO            INT           NOT NULL DEFAULT 0,
    PRCODMAT              INT           NOT NULL DEFAULT 0,
    PRCODPROM             INT           NOT NULL DEFAULT 0,
    PRCODGER              INT           NOT NULL DEFAULT 0,
    PRCODOPE              INT           NOT NULL DEFAULT 0,
    PRCODLOJA             INT           NOT NULL DEFAULT 0,
    PRCODPRD              INT           NOT NULL DEFAULT 0,
    PRCODEMPR             INT           NOT NULL DEFAULT 0,
    PRCODORGAO            INT           NOT NULL DEFAULT 0,
    PRIDTABFIN            INT           NOT NULL DEFAULT 0,
    PRTABELA              VARCHAR(30)   NOT NULL DEFAULT '',
    PRDT1VCTO             DATETIME      NOT NULL DEFAULT '2079-06-06',
    PRDTULTVCTO           DATETIME      NOT NULL DEFAULT '2079-06-06',
    PRNROPER              VARCHAR(50)   NOT NULL DEFAULT '',
    PROPERCONS            VARCHAR(50)   NOT NULL DEFAULT '',
    PRADE                 VARCHAR(50)   NOT NULL DEFAULT '',
    PRRFNPORT             INT           NOT NULL DEFAULT 0,
    PRCADBANCO            CHAR(1)       NOT NULL DEFAULT 'N',
    PRSAQTOTFGTS          CHAR(1)       NOT NULL DEFAULT 'N',
    PRIDEXT               VARCHAR(100)  NOT NULL DEFAULT '',
    PRIDMOTORCREDITO      VARCHAR(100)  NOT NULL DEFAULT '',
    PRCODMOTORAPROVADOR   INT           NOT NULL DEFAULT 0,
    PRIDKAPMUG            VARCHAR(100)  NOT NULL DEFAULT '',
    PRAUTENTICACAOFORMALIZACAO VARCHAR(30) NOT NULL DEFAULT 'N',
    PRURLCCB              VARCHAR(1000) NOT NULL DEFAULT '',
    PRURLCCB2             VARCHAR(1000) NOT NULL DEFAULT '',
    PRIDCCB               VARCHAR(100)  NOT NULL DEFAULT '',
    PRURLFORMALIZ         VARCHAR(1000) NOT NULL DEFAULT '',
    PRTPFORMALIZ          VARCHAR(5)    NOT NULL DEFAULT '',
    PRTPENVFORMALIZ       VARCHAR(10)   NOT NULL DEFAULT '',
    PRDTDESEMBOLSO        DATETIME      NOT NULL DEFAULT '2079-06-06',
    PRDTLIMITFORMALIZ     DATETIME      NOT NULL DEFAULT '2079-06-06',
    PRAVERBASN            CHAR(1)       NOT NULL DEFAULT 'N',
    PRPAGOSN              CHAR(1)       NOT NULL DEFAULT 'N',
    PRNRLOTE              INT           NOT NULL DEFAULT 0,
    PRNRPROPORIGTRANSF    INT           NOT NULL DEFAULT 0,
    PRNRCESS              VARCHAR(50)   NOT NULL DEFAULT '',
    PRCODCLUBEBENEFICIOS  INT           NOT NULL DEFAULT 0,
    PRIDORIGINADOR        VARCHAR(100)  NOT NULL DEFAULT '',
    PRTPCALCSIMULACAO     INT           NOT NULL DEFAULT 0,
    PRVALORSIMULADO       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRCARENCIASIMULADA    INT           NOT NULL DEFAULT 0,
    PRVALORMARGEMTOTAL    DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRIDAPOLICESEGURO     VARCHAR(100)  NULL,
    PRIDCOTACAOSEGURO     VARCHAR(100)  NULL,
    PRIDPROPSEGURO        VARCHAR(100)  NULL,
    PRCODPRODSEGURO       VARCHAR(100)  NULL,
    PRINTEGRADOBACKOFFICE CHAR(1)       NOT NULL DEFAULT 'N',
    PRUSUCAD              INT           NOT NULL DEFAULT 0,
    PRDTCAD               DATETIME      NOT NULL,
    PRUSUALT              INT           NOT NULL DEFAULT 0,
    PRDTALT               DATETIME      NOT NULL,
    PRIMARY KEY (PRNRPROP),
    KEY IX_PROPOSTA_IDEXT (PRIDEXT),
    KEY IX_PROPOSTA_NROPER (PRNROPER),
    KEY IX_PROPOSTA_CLI (PRCODCLI),
    KEY IX_PROPOSTA_LOTE (PRNRLOTE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Pipeline steps of a proposal, one row per step (PENRSEQ 1, 2, ... per proposal; the highest is the current one).
-- PESITPROP ConverterTipoSituacaoProposta ('CAD','AND','APR','INT','REP','CAN','PEN','SIM','LIB'); PEACAO
-- ConverterTipoAcaoEsteira ('APR','REP','PEN','RET'); PEPROCESSO ConverterProcessoEsteira code; PENRATIV an activity
-- (ESTEIRA.ETNRATIV) of the proposal's pipeline PROPOSTA.PRCODEST.
CREATE TABLE IF NOT EXISTS PROPOSTA_ESTEIRA (
    PENRPROP        INT          NOT NULL,
    PENRSEQ         INT          NOT NULL,
    PESITPROP       VARCHAR(3)   NOT NULL,
    PECODMOTI       INT          NOT NULL DEFAULT 0,
    PEUSUCAD        INT          NOT NULL DEFAULT 0,
    PENRATIV        INT          NOT NULL DEFAULT 0,
    PEACAO          VARCHAR(5)   NOT NULL DEFAULT '',
    PEPROCESSO      VARCHAR(30)  NOT NULL DEFAULT '',
    PEDTSIT         DATETIME     NOT NULL,
    PRIMARY KEY (PENRPROP, PENRSEQ),
    KEY IX_PROPOSTA_ESTEIRA_ATIV (PENRATIV)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Notes on a proposal; OBVISUOBS 1 = internal note, 0 = visible.
CREATE TABLE IF NOT EXISTS PROPOSTA_OBSERVACAO (
    OBNRPROP        INT          NOT NULL,
    OBNRSEQ         INT          NOT NULL,
    OBOBS           TEXT         NOT NULL,
    OBUSUCAD        INT          NOT NULL DEFAULT 0,
    OBVISUOBS       INT          NOT NULL DEFAULT 0,
    OBDTCAD         DATETIME     NOT NULL,
    PRIMARY KEY (OBNRPROP, OBNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Files attached to a proposal (metadata only). PDTIPODOC ConverterTipoDocumentoInt; PDEXTENSAO upper case;
-- PDDOCINT 'S'/'N'; PDEXCLUIDO 'S' once removed (ExcluirDocumento keeps who and when).
CREATE TABLE IF NOT EXISTS PROPOSTA_DOCUMENTOS (
    PDIDARQ         INT          NOT NULL AUTO_INCREMENT,
    PDNRPROP        INT          NOT NULL,
    PDNOMEARQ       VARCHAR(300) NOT NULL,
    PDTIPODOC       INT          NOT NULL DEFAULT 0,
    PDEXTENSAO      VARCHAR(10)  NOT NULL DEFAULT '',
    PDTAMANHO       INT          NOT NULL DEFAULT 0,
    PDDOCINT        CHAR(1)      NOT NULL DEFAULT 'N',
    PDEXCLUIDO      CHAR(1)      NOT NULL DEFAULT 'N',
    PDUSUCAD        INT          NOT NULL DEFAULT 0,
    PDDTCAD         DATETIME     NOT NULL,
    PDUSUALT        INT          NOT NULL DEFAULT 0,
    PDDTALT         DATETIME     NOT NULL,
    PRIMARY KEY (PDIDARQ),
    KEY IX_PROPOSTA_DOCUMENTOS_PROP (PDNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Locks on a proposal while a user works on it. PBTPPROP ConverterTipoBloqueioProposta ('C' consignado, 'R' retencao).
CREATE TABLE IF NOT EXISTS PROPOSTA_BLOQUEIO (
    PBNRPROP        INT          NOT NULL,
    PBTPPROP        VARCHAR(1)   NOT NULL,
    PBLOGIN         VARCHAR(100) NOT NULL,
    PBCPF           VARCHAR(14)  NOT NULL DEFAULT '',
    PBNRATIV        INT          NOT NULL DEFAULT 0,
    PBDTBLOQ        DATETIME     NOT NULL,
    PRIMARY KEY (PBNRPROP, PBTPPROP, PBLOGIN),
    KEY IX_PROPOSTA_BLOQUEIO_LOGIN (PBLOGIN)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Payee of the released amount. PBTPBNF ConverterTipoBeneficiarioProposta ('T','C','R','L'); PBTPCONTA ConverterTipoConta.
CREATE TABLE IF NOT EXISTS PROPOSTA_BENEFICIARIO (
    PBNRPROP        INT           NOT NULL,
    PBTPBNF         VARCHAR(1)    NOT NULL DEFAULT 'L',
    PBNOMEBNF       VARCHAR(200)  NOT NULL DEFAULT '',
    PBCGC           VARCHAR(14)   NOT NULL DEFAULT '',
    PBTPCONTA       INT           NOT NULL DEFAULT 0,
    PBNRBCO         VARCHAR(10)   NOT NULL DEFAULT '',
    PBNRAGE         VARCHAR(10)   NOT NULL DEFAULT '',
    PBDVAGE         VARCHAR(2)    NOT NULL DEFAULT '',
    PBNRCC          VARCHAR(20)   NOT NULL DEFAULT '',
    PBDVCC          VARCHAR(2)    NOT NULL DEFAULT '',
    PBKEYEXT        VARCHAR(100)  NOT NULL DEFAULT '',
    PBKEYEXT2       VARCHAR(100)  NOT NULL DEFAULT '',
    PBDTLIB         DATETIME      NULL,
    PBVALOR         DECIMAL(15,2) NULL,
    PRIMARY KEY (PBNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Debt transferred from another bank (portability / transfer), one row per release PTNRLIB. PTTPPROP proposal type
-- number; PTCODHISTLIB BACK_HISTORICO_FINANCEIRO.HFCODHIST; PTCNPJCONTATRANSF digits only.
CREATE TABLE IF NOT EXISTS PROPOSTA_TRANSFER (
    PTNRLIB           INT           NOT NULL AUTO_INCREMENT,
    PTNRPROP          INT           NOT NULL,
    PTTPPROP          INT           NOT NULL DEFAULT 0,
    PTNRBCO           VARCHAR(10)   NOT NULL DEFAULT '',
    PTCODDESC         VARCHAR(30)   NOT NULL DEFAULT '',
    PTNRCONTR         VARCHAR(50)   NOT NULL DEFAULT '',
    PTIDCONTR         VARCHAR(100)  NOT NULL DEFAULT '',
    PTVLRPMT          DECIMAL(15,2) NOT NULL DEFAULT 0,
    PTLNHDIG          VARCHAR(100)  NOT NULL DEFAULT '',
    PTQRCODE          TEXT          NULL,
    PTDTVCTOBOL       DATETIME      NOT NULL DEFAULT '2079-06-06',
    PTVLRBOL          DECIMAL(15,2) NOT NULL DEFAULT 0,
    PTCODHISTLIB      VARCHAR(10)   NOT NULL DEFAULT '0',
    PTDTCTC           DATETIME      NOT NULL DEFAULT '2079-06-06',
    PTNUCTC           VARCHAR(50)   NOT NULL DEFAULT '',
    PTPRAZO           INT           NOT NULL DEFAULT 0,
    PTCCBCO           VARCHAR(10)   NOT NULL DEFAULT '',
    PTCCAGE           VARCHAR(10)   NOT NULL DEFAULT '',
    PTCCNRCC          VARCHAR(20)   NOT NULL DEFAULT '',
    PTCCDVCC          VARCHAR(2)    NOT NULL DEFAULT '',
    PTCONSULTA        LONGTEXT      NULL,
    PTCNPJCONTATRANSF VARCHAR(14)   NULL,
    PTLOGINALT        VARCHAR(100)  NOT NULL DEFAULT '',
    PTDTALT           DATETIME      NULL,
    PRIMARY KEY (PTNRLIB),
    KEY IX_PROPOSTA_TRANSFER_PROP (PTNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Contracts a refinancing proposal settles (PRNROPER = settled contract number) and their instalments.
CREATE TABLE IF NOT EXISTS PROPOSTA_REFIN (
    PRNRPROP            INT           NOT NULL,
    PRNROPER            VARCHAR(50)   NOT NULL,
    PRCODCLI            VARCHAR(20)   NOT NULL DEFAULT '',
    PRCPF               VARCHAR(14)   NOT NULL DEFAULT '',
    PRMATRICULA         VARCHAR(30)   NOT NULL DEFAULT '',
    PRSALDO             DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLRPARC           DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRQTDPARC           INT           NOT NULL DEFAULT 0,
    PRQTDPARCAB         INT           NOT NULL DEFAULT 0,
    PRQTDPARCVCD        INT           NOT NULL DEFAULT 0,
    PRQTDPARCAVN        INT           NOT NULL DEFAULT 0,
    PRIDEXT             VARCHAR(100)  NOT NULL DEFAULT '',
    PRNRBCO             VARCHAR(10)   NOT NULL DEFAULT '',
    PRGQRCODE           CHAR(1)       NOT NULL DEFAULT 'N',
    PRADE               VARCHAR(50)   NOT NULL DEFAULT '',
    PRINTENCIONARCOMPRA CHAR(1)       NOT NULL DEFAULT 'N',
    PRIMARY KEY (PRNRPROP, PRNROPER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_REFIN_PARCELAS (
    PPNRPROP        INT           NOT NULL,
    PPNROPER        VARCHAR(50)   NOT NULL,
    PPNRPARC        INT           NOT NULL,
    PPVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PPSLDPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PPDTVCTO        DATETIME      NOT NULL,
    PPVLRCONF       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (PPNRPROP, PPNROPER, PPNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Instalment schedule of a proposal (PPNRTIT: bill number set after registration).
CREATE TABLE IF NOT EXISTS PROPOSTA_PARCELAS (
    PPNRPROP        INT           NOT NULL,
    PPNRPARC        INT           NOT NULL,
    PPVLRPR         DECIMAL(15,2) NOT NULL DEFAULT 0,
    PPVLRJR         DECIMAL(15,2) NOT NULL DEFAULT 0,
    PPVLRIOC        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PPDTVALID       DATETIME      NOT NULL,
    PPDTVCTO        DATETIME      NOT NULL,
    PPDT1JUROS      DATETIME      NOT NULL,
    PPDT2JUROS      DATETIME      NOT NULL,
    PPNRTIT         VARCHAR(50)   NOT NULL DEFAULT '',
    PRIMARY KEY (PPNRPROP, PPNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- FGTS anniversary-withdrawal instalments of a proposal.
CREATE TABLE IF NOT EXISTS PROPOSTA_FGTS_PARCELAS (
    FGNRPROP        INT           NOT NULL,
    FGNRPARC        INT           NOT NULL,
    FGDTVCTO        DATETIME      NOT NULL,
    FGVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (FGNRPROP, FGNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Earlier values of a proposal, kept when AtualizarProposta recalculates it. PHTPMOV
-- ConverterTipoMovimentoHistoricoProposta (1 = RecalculoDePortabilidade).
CREATE TABLE IF NOT EXISTS PROPOSTA_HISTORICO (
    PHID            INT           NOT NULL AUTO_INCREMENT,
    PHNRPROP        INT           NOT NULL,
    PHTPMOV         INT           NOT NULL DEFAULT 0,
    PHVLRSOL        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRIOF        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRFIN        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHQTDPARC       INT           NOT NULL DEFAULT 0,
    PHVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRBRUTO      DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRLIQ        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRCOMPRA     DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRREFIN      DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRDSP        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRTC         DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHVLRCMSS       DECIMAL(15,2) NOT NULL DEFAULT 0,
    PHTXCLAM        DOUBLE        NOT NULL DEFAULT 0,
    PHTXCLAA        DOUBLE        NOT NULL DEFAULT 0,
    PHTXAPAM        DOUBLE        NOT NULL DEFAULT 0,
    PHTXAPAA        DOUBLE        NOT NULL DEFAULT 0,
    PHTXNOMAM       DOUBLE        NOT NULL DEFAULT 0,
    PHTXNOMAA       DOUBLE        NOT NULL DEFAULT 0,
    PHTXCETAM       DOUBLE        NOT NULL DEFAULT 0,
    PHTXCETAA       DOUBLE        NOT NULL DEFAULT 0,
    PHDT1VCTO       DATETIME      NOT NULL,
    PHDTULTVCTO     DATETIME      NOT NULL,
    PHUSUCAD        INT           NOT NULL DEFAULT 0,
    PHDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (PHID),
    KEY IX_PROPOSTA_HISTORICO_PROP (PHNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Pipeline models (DispatcherEsteira; procedures in db/procedures/DispatcherEsteira.sql). ESTEIRA holds the
-- activities of a model: ETPROCESSO ConverterProcessoEsteira code; ETTPACAO / ETTPACAOREP / ETTPACAOPEN
-- TipoAcaoProcessoEsteira DefaultValue ('A', 'N', ''); ETNRPEN one or more activity numbers joined by ';';
-- ETCNSFASE / ETCNSALC / ETAPRCNS / ETOCULTAEXT 'S'/'N'; ETRETFLUXO / ETPROCESSAEMLOTE 1/0. Sizes as
-- EsteiraArquivoConversor's limits.
CREATE TABLE IF NOT EXISTS ESTEIRA_MODELO (
    EMCODEST        INT          NOT NULL AUTO_INCREMENT,
    EMNOMEEST       VARCHAR(40)  NOT NULL,
    PRIMARY KEY (EMCODEST)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS ESTEIRA (
    ETCODEST           INT          NOT NULL,
    ETNRATIV           INT          NOT NULL,
    ETDESCRICAO        VARCHAR(30)  NOT NULL DEFAULT '',
    ETDESCRICAOEXT     VARCHAR(30)  NOT NULL DEFAULT '',
    ETOCULTAEXT        CHAR(1)      NOT NULL DEFAULT 'N',
    ETFASE             INT          NOT NULL DEFAULT 0,
    ETNRAPR            INT          NOT NULL DEFAULT 0,
    ETNRAPRF           INT          NOT NULL DEFAULT 0,
    ETNRREP            INT          NOT NULL DEFAULT 0,
    ETNRPEN            VARCHAR(40)  NOT NULL DEFAULT '',
    ETSITAPR           VARCHAR(3)   NOT NULL DEFAULT '',
    ETSITREP           VARCHAR(3)   NOT NULL DEFAULT '',
    ETSITPEN           VARCHAR(3)   NOT NULL DEFAULT '',
    ETPROCESSO         VARCHAR(50)  NOT NULL DEFAULT '',
    ETTPACAO           VARCHAR(1)   NOT NULL DEFAULT '',
    ETTPACAOREP        VARCHAR(1)   NOT NULL DEFAULT '',
    ETTPACAOPEN        VARCHAR(1)   NOT NULL DEFAULT '',
    ETCNSFASE          CHAR(1)      NOT NULL DEFAULT 'N',
    ETCNSALC           CHAR(1)      NOT NULL DEFAULT 'N',
    ETAPRCNS           CHAR(1)      NOT NULL DEFAULT 'N',
    ETSCRIPTAPR        VARCHAR(500) NOT NULL DEFAULT '',
    ETRETFLUXO         TINYINT(1)   NOT NULL DEFAULT 0,
    ETPROCESSAEMLOTE   TINYINT(1)   NOT NULL DEFAULT 0,
    ETMAXHORAAPROVACAO VARCHAR(5)   NOT NULL DEFAULT '23:59',
    PRIMARY KEY (ETCODEST, ETNRATIV)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Pipeline stall rules (DispatcherParametrosEsteira): a proposal staying more than QTDIAATIV days in one of
-- the rule's activities of pipeline CDESTEIRA is stalled. DSACAO ConverterTipoAcaoEsteira ('APR', 'REP', 'PEN', 'RET').
CREATE TABLE IF NOT EXISTS PARAMETROS_ESTEIRA (
    CDPARESTEIRA    INT          NOT NULL AUTO_INCREMENT,
    CDESTEIRA       INT          NOT NULL,
    NMREGRA         VARCHAR(100) NOT NULL DEFAULT '',
    QTDIAATIV       INT          NOT NULL DEFAULT 0,
    NMUSUESTEIRA    VARCHAR(100) NOT NULL DEFAULT '',
    DSACAO          VARCHAR(3)   NOT NULL DEFAULT '',
    NMOPERCAD       VARCHAR(100) NOT NULL DEFAULT '',
    DTHRCADASTRO    DATETIME     NOT NULL,
    PRIMARY KEY (CDPARESTEIRA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PARAMETROS_ESTEIRA_ATIVIDADES (
    CDPARESTEIRA    INT          NOT NULL,
    NRATIVIDADE     INT          NOT NULL,
    PRIMARY KEY (CDPARESTEIRA, NRATIVIDADE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- System parameters (DispatcherParametros): one row per "Group.Property" key (e.g. 'KapMug.URLKapMug'), numbers
-- in invariant culture, flags 'S'/'N'; and the maximum operation value per maximum age.
CREATE TABLE IF NOT EXISTS PARAMETROS (
    PACHAVE         VARCHAR(100)  NOT NULL,
    PAVALOR         VARCHAR(2000) NULL,
    PADTALT         DATETIME      NOT NULL,
    PRIMARY KEY (PACHAVE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PARAMETROS_RISCO_MAXIMO (
    IDADEMAX        INT           NOT NULL,
    VAMAXOPR        DECIMAL(15,2) NOT NULL DEFAULT 0,
    DTCAD           DATETIME      NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Formalization (e-signature) templates and their TAG keys (DispatcherFormalizacao). Flags 'S'/'N'.
CREATE TABLE IF NOT EXISTS FORMALIZACAO (
    FRIDFORM        INT           NOT NULL AUTO_INCREMENT,
    FRNOMEFORM      VARCHAR(100)  NOT NULL DEFAULT '',
    FRNOMEDOC       VARCHAR(100)  NOT NULL DEFAULT '',
    FRTIPODOC       VARCHAR(30)   NOT NULL DEFAULT '',
    FRIDTEMPLATE    VARCHAR(100)  NOT NULL DEFAULT '',
    FRIDPASTA       VARCHAR(100)  NOT NULL DEFAULT '',
    FRSELFIE        CHAR(1)       NOT NULL DEFAULT 'N',
    FRDOCIDENT      CHAR(1)       NOT NULL DEFAULT 'N',
    FRLIVENESS      CHAR(1)       NOT NULL DEFAULT 'N',
    FRUSUCAD        VARCHAR(100)  NOT NULL DEFAULT '',
    FRDTCAD         DATETIME      NOT NULL,
    FRUSUALT        VARCHAR(100)  NULL,
    FRDTALT         DATETIME      NULL,
    PRIMARY KEY (FRIDFORM)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS FORMALIZACAO_TAGS (
    FTIDFORM        INT           NOT NULL,
    FTCHAVE         VARCHAR(100)  NOT NULL,
    KEY IX_FORMALIZACAO_TAGS_FORM (FTIDFORM)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Endorsement status history of BPO proposals (DispatcherBPO) and SAA-SIAPE proposals (DispatcherSAA), one row
-- per status received. PBSITAVB ConverterBPOSituacaoAverbacao (0 averbado, 1 otherwise); SASITAVB
-- ConverterSaaSituacaoAverbacao (1..11).
CREATE TABLE IF NOT EXISTS PROPOSTA_BPO (
    PBNRSEQ         INT           NOT NULL AUTO_INCREMENT,
    PBNRPROP        INT           NOT NULL,
    PBLOGIN         VARCHAR(100)  NOT NULL DEFAULT '',
    PBSITAVB        INT           NOT NULL DEFAULT 0,
    PBVLRAVB        DECIMAL(15,2) NOT NULL DEFAULT 0,
    PBMENSAGEM      VARCHAR(1000) NOT NULL DEFAULT '',
    PBCODEMPREST    VARCHAR(50)   NOT NULL DEFAULT '',
    PBADE           VARCHAR(50)   NOT NULL DEFAULT '',
    PBDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (PBNRSEQ),
    KEY IX_PROPOSTA_BPO_PROP (PBNRPROP),
    KEY IX_PROPOSTA_BPO_CODEMPREST (PBCODEMPREST)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_SAA (
    SANRSEQ         INT           NOT NULL AUTO_INCREMENT,
    SANRPROP        INT           NOT NULL,
    SALOGIN         VARCHAR(100)  NOT NULL DEFAULT '',
    SASITAVB        INT           NOT NULL DEFAULT 0,
    SAVLRAVB        DECIMAL(15,2) NOT NULL DEFAULT 0,
    SAMENSAGEM      VARCHAR(1000) NOT NULL DEFAULT '',
    SAIDSAA         VARCHAR(50)   NOT NULL DEFAULT '',
    SAADE           VARCHAR(50)   NOT NULL DEFAULT '',
    SADTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (SANRSEQ),
    KEY IX_PROPOSTA_SAA_PROP (SANRPROP),
    KEY IX_PROPOSTA_SAA_IDSAA (SAIDSAA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Text the callers may pass as null (the DAL sends null as NULL).
ALTER TABLE ESTEIRA
    MODIFY ETDESCRICAO VARCHAR(30) NULL, MODIFY ETDESCRICAOEXT VARCHAR(30) NULL, MODIFY ETNRPEN VARCHAR(40) NULL,
    MODIFY ETSITAPR VARCHAR(3) NULL, MODIFY ETSITREP VARCHAR(3) NULL, MODIFY ETSITPEN VARCHAR(3) NULL,
    MODIFY ETSCRIPTAPR VARCHAR(500) NULL;
ALTER TABLE PARAMETROS_ESTEIRA
    MODIFY NMREGRA VARCHAR(100) NULL, MODIFY NMUSUESTEIRA VARCHAR(100) NULL, MODIFY NMOPERCAD VARCHAR(100) NULL;
ALTER TABLE FORMALIZACAO
    MODIFY FRNOMEFORM VARCHAR(100) NULL, MODIFY FRNOMEDOC VARCHAR(100) NULL, MODIFY FRTIPODOC VARCHAR(30) NULL,
    MODIFY FRIDTEMPLATE VARCHAR(100) NULL, MODIFY FRIDPASTA VARCHAR(100) NULL, MODIFY FRUSUCAD VARCHAR(100) NULL;
ALTER TABLE PROPOSTA_BPO
    MODIFY PBLOGIN VARCHAR(100) NULL, MODIFY PBMENSAGEM VARCHAR(1000) NULL, MODIFY PBCODEMPREST VARCHAR(50) NULL,
    MODIFY PBADE VARCHAR(50) NULL;
ALTER TABLE PROPOSTA_SAA
    MODIFY SALOGIN VARCHAR(100) NULL, MODIFY SAMENSAGEM VARCHAR(1000) NULL, MODIFY SAIDSAA VARCHAR(50) NULL,
    MODIFY SAADE VARCHAR(50) NULL;

-- IXTEREN.Consig employers, their agencies and employees, promoters and employer-promoter links
-- (BoEmpregador, BoOrgao, BoPromotora, BoEmpregadorFuncionario; procedures in db/procedures/DispatcherEmpregador.sql,
-- DispatcherOrgao.sql, DispatcherPromotora.sql, DispatcherEmpregadorFuncionarios.sql).
-- Flags are 'S'/'N'; the active flags (EMATIVO, ORATIVO, PRATIVO) hold TiposConsig.ConverterTipoSituacao codes
-- ('S' ativo, 'N' inativo, 'P' pendente). Procedures that take a login scope to the login's promoters: origins of
-- type 'P' in product Consignado (1) of bpoaceconsig.ORIGEM_USUARIO.

-- Employers (convênios). EMLAYOUT: default value of IXTEREN.Padrao.Tipos.LayoutConsignacao (e.g. '38', 'CSV');
-- EMCODCONVEXT: refin agreement code; EMCODEXTRET: retention external code; EMCODCONV: authorizer code;
-- EMTPCONSIGNATARIA: IXTEREN.Padrao.Tipos.TipoConsignataria (0 pública, 1 privada).
CREATE TABLE IF NOT EXISTS EMPREGADOR (
    EMCODEMPR            INT           NOT NULL AUTO_INCREMENT,
    EMLAYOUT             VARCHAR(50)   NOT NULL DEFAULT '0',
    EMNOMEEMP            VARCHAR(200)  NOT NULL DEFAULT '',
    EMCNPJ               VARCHAR(20)   NOT NULL DEFAULT '',
    EMPRCMARG            DECIMAL(9,4)  NOT NULL DEFAULT 0,
    EMVLRMINPARC         DECIMAL(15,2) NOT NULL DEFAULT 0,
    EMVLRMAXPARC         DECIMAL(15,2) NOT NULL DEFAULT 0,
    EMDIACORTE           INT           NOT NULL DEFAULT 0,
    EMDIAVCTO            INT           NOT NULL DEFAULT 0,
    EMFXCAR              INT           NOT NULL DEFAULT 0,
    EMCNSMARG            CHAR(1)       NOT NULL DEFAULT 'N',
    EMRSVMARG            CHAR(1)       NOT NULL DEFAULT 'N',
    EMTAMMATR            INT           NOT NULL DEFAULT 0,
    EMCODEXT             VARCHAR(50)   NOT NULL DEFAULT '',
    EMCODCONVEXT         VARCHAR(50)   NOT NULL DEFAULT '',
    EMCODEXTRET          VARCHAR(50)   NOT NULL DEFAULT '',
    EMQTDOPER            INT           NOT NULL DEFAULT 0,
    EMQTDPARCPAGREFCOMP  INT           NOT NULL DEFAULT 0,
    EMPERCPARCPAGASREF   DECIMAL(9,4)  NOT NULL DEFAULT 0,
    EMCOMPLETARMATR      CHAR(1)       NOT NULL DEFAULT 'N',
    EMPRAZOMAXIMO        INT           NOT NULL DEFAULT 0,
    EMPERMITECALCMANUAL  CHAR(1)       NOT NULL DEFAULT 'N',
    EMEMPREGADORTEMP     CHAR(1)       NOT NULL DEFAULT 'N',
    EMCODCONV            VARCHAR(50)   NOT NULL DEFAULT '',
    EMTPCONSIGNATARIA    TINYINT       NOT NULL DEFAULT 0,
    EMATIVO              CHAR(1)       NOT NULL DEFAULT 'S',
    EMDTCAD              DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (EMCODEMPR),
    KEY IX_EMPREGADOR_CODEXT (EMCODEXT),
    KEY IX_EMPREGADOR_CODEXTRET (EMCODEXTRET)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Consignment data of an employer per product (DadosConsignacao). ECTPROP: TiposConsig.TipoProduto number.
CREATE TABLE IF NOT EXISTS EMPREGADOR_DADOS_CONSIGNACAO (
    ECID                 INT           NOT NULL AUTO_INCREMENT,
    ECCODEMPR            INT           NOT NULL,
    ECTPROP              INT           NOT NULL,
    ECCODMARGEM          INT           NOT NULL DEFAULT 0,
    ECCODVERBA           VARCHAR(50)   NULL,
    ECCODSERVICO         VARCHAR(50)   NULL,
    ECCODCONVENIO        VARCHAR(50)   NULL,
    ECCODCLIENTE         VARCHAR(50)   NULL,
    ECUSUCONVENIO        VARCHAR(100)  NULL,
    ECSENCONVENIO        VARCHAR(100)  NULL,
    ECCODEXTRA           VARCHAR(100)  NULL,
    ECPARAMEXTRA         VARCHAR(500)  NULL,
    ECVALOREXTRA         VARCHAR(500)  NULL,
    PRIMARY KEY (ECID),
    KEY IX_EMPREGADOR_DADOS_CONSIGNACAO_EMPR (ECCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Agencies (órgãos) of an employer. ORCODAVERB: averbação code; ORCODEXTRET: retention external code.
CREATE TABLE IF NOT EXISTS ORGAO (
    ORCODORG             INT           NOT NULL AUTO_INCREMENT,
    ORCODEMPR            INT           NOT NULL,
    ORNOMEORG            VARCHAR(200)  NOT NULL DEFAULT '',
    ORCODEXT             VARCHAR(50)   NULL,
    ORCODAVERB           VARCHAR(50)   NULL,
    ORCODEXTRET          VARCHAR(50)   NULL,
    ORCNPJ               VARCHAR(20)   NULL,
    ORATIVO              CHAR(1)       NOT NULL DEFAULT 'S',
    ORDTCAD              DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRIMARY KEY (ORCODORG),
    KEY IX_ORGAO_EMPR (ORCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Promoters (correspondents). PRCODMAT: head office (matriz) code; PREMAIL: e-mails, each followed by ';';
-- PRCODPROMVINC: promoter whose links were copied to this one (0 none).
CREATE TABLE IF NOT EXISTS PROMOTORA (
    PRCODPROM            INT           NOT NULL AUTO_INCREMENT,
    PRCODMAT             INT           NOT NULL DEFAULT 0,
    PRNOMEPROM           VARCHAR(200)  NOT NULL DEFAULT '',
    PRCNPJ               VARCHAR(20)   NULL,
    PRCEPCOM             VARCHAR(10)   NULL,
    PRENDCOM             VARCHAR(200)  NULL,
    PRNRENDCOM           VARCHAR(20)   NULL,
    PRCMPLTOCOM          VARCHAR(100)  NULL,
    PRBAICOM             VARCHAR(100)  NULL,
    PRCIDCOM             VARCHAR(100)  NULL,
    PRUFCOM              CHAR(2)       NULL,
    PRDDDCOM             VARCHAR(3)    NULL,
    PRFONECOM            VARCHAR(20)   NULL,
    PRDDDCEL             VARCHAR(3)    NULL,
    PRFONECEL            VARCHAR(20)   NULL,
    PREMAIL              VARCHAR(1000) NULL,
    PRATIVO              CHAR(1)       NOT NULL DEFAULT 'S',
    PRCODPLANO           INT           NOT NULL DEFAULT 0,
    PRVLRMETA            DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRCODEXT             VARCHAR(50)   NULL,
    PRCODEXTRET          VARCHAR(50)   NULL,
    PRRETENCAO           CHAR(1)       NOT NULL DEFAULT 'N',
    PRCODPVRET           INT           NOT NULL DEFAULT 0,
    PRSUBSTABELECIDO     CHAR(1)       NOT NULL DEFAULT 'N',
    PRNRBCO              VARCHAR(10)   NULL,
    PRNRAGE              VARCHAR(10)   NULL,
    PRNRCONTA            VARCHAR(20)   NULL,
    PRCONTADV            VARCHAR(2)    NULL,
    PRGERENTERESP        VARCHAR(200)  NULL,
    PRURLWEBHOOK         VARCHAR(500)  NULL,
    PRAPIKEY             VARCHAR(500)  NULL,
    PRURLWEBHOOK2        VARCHAR(500)  NULL,
    PRAPIKEY2            VARCHAR(500)  NULL,
    PRCODPROMVINC        INT           NOT NULL DEFAULT 0,
    PRDTCAD              DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRUSUCAD             VARCHAR(100)  NULL,
    PRDTALT              DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PRUSUALT             VARCHAR(100)  NULL,
    PRIMARY KEY (PRCODPROM),
    KEY IX_PROMOTORA_MAT (PRCODMAT),
    KEY IX_PROMOTORA_CNPJ (PRCNPJ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Links employer <-> promoter, with the margin query / reserve flags of the link. One row per pair.
CREATE TABLE IF NOT EXISTS PROMOTORA_EMPREGADOR (
    EPCODEMPR            INT           NOT NULL,
    EPCODPROM            INT           NOT NULL,
    EPCNSMARG            CHAR(1)       NOT NULL DEFAULT 'N',
    EPRSVMARG            CHAR(1)       NOT NULL DEFAULT 'N',
    PRIMARY KEY (EPCODEMPR, EPCODPROM),
    KEY IX_PROMOTORA_EMPREGADOR_PROM (EPCODPROM)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Employees loaded from an employer's file (EFIDARQ: file id; EFDTINC: when the row was loaded).
CREATE TABLE IF NOT EXISTS EMPREGADOR_FUNCIONARIOS (
    EFID                 INT           NOT NULL AUTO_INCREMENT,
    EFDTINC              DATETIME      NOT NULL,
    EFIDARQ              INT           NOT NULL DEFAULT 0,
    EFCODEMPR            INT           NOT NULL,
    EFCODORGAO           INT           NOT NULL DEFAULT 0,
    EFCPF                VARCHAR(14)   NOT NULL,
    EFMATRICULA          VARCHAR(50)   NOT NULL DEFAULT '',
    EFNOME               VARCHAR(200)  NOT NULL DEFAULT '',
    EFDTNASC             DATE          NOT NULL,
    EFCEP                VARCHAR(10)   NULL,
    EFEND                VARCHAR(200)  NULL,
    EFNREND              VARCHAR(20)   NULL,
    EFCMPLTO             VARCHAR(100)  NULL,
    EFBAIRRO             VARCHAR(100)  NULL,
    EFCIDADE             VARCHAR(100)  NULL,
    EFUF                 CHAR(2)       NULL,
    EFDDDCEL             VARCHAR(3)    NULL,
    EFFONECEL            VARCHAR(20)   NULL,
    EFBANCO              VARCHAR(10)   NULL,
    EFAGENCIA            VARCHAR(10)   NULL,
    EFCONTA              VARCHAR(20)   NULL,
    EFCONTADV            VARCHAR(2)    NULL,
    EFRENDA              DECIMAL(15,2) NOT NULL DEFAULT 0,
    EFMARGEMDISP         DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (EFID),
    KEY IX_EMPREGADOR_FUNCIONARIOS_BUSCA (EFCODEMPR, EFCPF, EFMATRICULA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- IXTEREN.Consig products, financing tables and eligibility rules (procedures in db/procedures/DispatcherProdutos.sql,
-- DispatcherTabFin.sql, DispatcherTabelaFinanciamento.sql, DispatcherTabelaLiberacoes.sql,
-- DispatcherRegraElegibilidade.sql, DispatcherDistribuicaoCessao.sql, DispatcherRefinCompra.sql,
-- DispatcherPlanoConsulta.sql).

-- Loan products. PRTPPROD ConverterTipoProduto number (1..7); PRTPCALCSIMU TipoCalculoSimulacao DefaultValue
-- ('IXTEREN', 'QIT', ...); PRTPIOC ConverterTipoIOC (0/1); flags 'S'/'N'; PRTPVLRTC / PRTPVLRSEG ConverterTipoValor
-- ('F'/'P'); PRCODEST the pipeline model (ESTEIRA_MODELO.EMCODEST).
CREATE TABLE IF NOT EXISTS PRODUTO (
    PRCODPROD       INT           NOT NULL AUTO_INCREMENT,
    PRNOMEPROD      VARCHAR(100)  NOT NULL,
    PRTPPROD        INT           NOT NULL DEFAULT 0,
    PRIDADEMIN      INT           NOT NULL DEFAULT 0,
    PRIDADEMAX      INT           NOT NULL DEFAULT 0,
    PRVLROPERMIN    DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRVLROPERMAX    DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRCODEST        INT           NOT NULL DEFAULT 0,
    PRTPCALCSIMU    VARCHAR(20)   NOT NULL DEFAULT '',
    PRTPIOC         INT           NOT NULL DEFAULT 0,
    PRFINIOC        CHAR(1)       NOT NULL DEFAULT 'N',
    PRPREFIXOPER    VARCHAR(20)   NOT NULL DEFAULT '',
    PRPICTOPER      VARCHAR(50)   NOT NULL DEFAULT '',
    PRCALCDVOPER    CHAR(1)       NOT NULL DEFAULT 'N',
    PRCODMD         INT           NOT NULL DEFAULT 0,
    PRVALBCODIG     CHAR(1)       NOT NULL DEFAULT 'N',
    PRALERTNAOPERT  CHAR(1)       NOT NULL DEFAULT 'N',
    PRBLQNAOPERT    CHAR(1)       NOT NULL DEFAULT 'N',
    PRIDFORM        INT           NOT NULL DEFAULT 0,
    PRIDCMPOBRIG    INT           NOT NULL DEFAULT 0,
    PRIDCCB         VARCHAR(100)  NOT NULL DEFAULT '',
    PRTEMPLATECCB   TEXT          NULL,
    PRTPVLRTC       CHAR(1)       NOT NULL DEFAULT 'F',
    PRVLRTC         DECIMAL(15,4) NOT NULL DEFAULT 0,
    PRTPVLRSEG      CHAR(1)       NOT NULL DEFAULT 'F',
    PRVLRSEG        DECIMAL(15,4) NOT NULL DEFAULT 0,
    PRCODSEG        INT           NOT NULL DEFAULT 0,
    PRIDDOCOBRIG    INT           NOT NULL DEFAULT 0,
    PRDIASPAGTO     INT           NOT NULL DEFAULT 0,
    PRIMARY KEY (PRCODPROD)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Age-band risk limits of a product: up to (below) PIIDADEMAX years, at most PIVLROPERMAX per operation.
CREATE TABLE IF NOT EXISTS PRODUTO_RISCO_IDADE (
    PICODPRD        INT           NOT NULL,
    PIIDADEMAX      INT           NOT NULL,
    PIVLROPERMAX    DECIMAL(15,2) NOT NULL,
    PRIMARY KEY (PICODPRD, PIIDADEMAX)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Financing tables (TabFin): header. TFTPCALC ConverterTipoCalculoOperacao (1..4); TFATIVO ConverterTipoSituacao
-- ('P' pending on creation, 'S' active, 'N' inactive); TFEXIBIR 'S'/'N'; TFTPVLRTC 'F'/'P'.
CREATE TABLE IF NOT EXISTS TABFIN (
    TFIDTAB              INT           NOT NULL AUTO_INCREMENT,
    TFCODTAB             VARCHAR(30)   NOT NULL,
    TFNOMETAB            VARCHAR(100)  NOT NULL DEFAULT '',
    TFOBSERVACAO         VARCHAR(1000) NOT NULL DEFAULT '',
    TFCODEMPR            INT           NOT NULL DEFAULT 0,
    TFTPCALC             INT           NOT NULL DEFAULT 0,
    TFNRCESS             VARCHAR(50)   NOT NULL DEFAULT '',
    TFNRCESS2            VARCHAR(50)   NOT NULL DEFAULT '',
    TFCODCLUBEBENEFICIOS INT           NOT NULL DEFAULT 0,
    TFEXIBIR             CHAR(1)       NOT NULL DEFAULT 'S',
    TFIDREB              INT           NOT NULL DEFAULT 0,
    TFIDDISTRIBCESS      INT           NOT NULL DEFAULT 0,
    TFATIVO              CHAR(1)       NOT NULL DEFAULT 'P',
    TFVLRTC              DECIMAL(15,4) NOT NULL DEFAULT 0,
    TFTPVLRTC            CHAR(1)       NOT NULL DEFAULT 'F',
    TFVLROPERMIN         DECIMAL(15,2) NOT NULL DEFAULT 0,
    TFUSUCAD             VARCHAR(100)  NOT NULL DEFAULT '',
    TFDTCAD              DATETIME      NOT NULL,
    PRIMARY KEY (TFIDTAB),
    KEY IX_TABFIN_CODTAB (TFCODTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Rate bands of a TabFin: terms TTPRZINI..TTPRZFIM (months) at monthly rate TTTAXA (percent).
CREATE TABLE IF NOT EXISTS TABFIN_TAXAS (
    TTIDTAB         INT           NOT NULL,
    TTPRZINI        INT           NOT NULL,
    TTPRZFIM        INT           NOT NULL,
    TTTAXA          DOUBLE        NOT NULL DEFAULT 0,
    TTTXCUSTO       DOUBLE        NOT NULL DEFAULT 0,
    TTPERCCMSS      DOUBLE        NOT NULL DEFAULT 0,
    TTPERCCESS      DOUBLE        NOT NULL DEFAULT 0,
    TTAGIOMIN       DOUBLE        NOT NULL DEFAULT 0,
    KEY IX_TABFIN_TAXAS (TTIDTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Products of a TabFin per proposal type (TPTPPROP ConverterTipoProposta number); TPTPFORMALIZ 'F'/'D'/''.
CREATE TABLE IF NOT EXISTS TABFIN_PRODUTOS (
    TPIDTAB         INT           NOT NULL,
    TPTPPROP        INT           NOT NULL,
    TPCODPROD       INT           NOT NULL,
    TPTPFORMALIZ    VARCHAR(5)    NOT NULL DEFAULT '',
    KEY IX_TABFIN_PRODUTOS (TPIDTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Promoters allowed to use a TabFin.
CREATE TABLE IF NOT EXISTS TABFIN_PROMOTORAS (
    TPRIDTAB        INT           NOT NULL,
    TPRCODPROM      INT           NOT NULL,
    PRIMARY KEY (TPRIDTAB, TPRCODPROM),
    KEY IX_TABFIN_PROMOTORAS_PROM (TPRCODPROM)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Benefit clubs of a TabFin (a code may repeat: the list is stored as given).
CREATE TABLE IF NOT EXISTS TABFIN_CLUBEBENEFICIOS (
    TCIDTAB              INT      NOT NULL,
    TCCODCLUBEBENEFICIOS INT      NOT NULL,
    KEY IX_TABFIN_CLUBEBENEFICIOS (TCIDTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Special links of a TabFin: TVETPVINCULO ConverterTipoVinculoEspecialInt (1 CPF, 2 contract, 3 fund) and its value.
-- A table with special links is offered (ConsultarPrazoTabelasConsignado) only to a CPF/contract/fund it lists.
CREATE TABLE IF NOT EXISTS TABFIN_VINCULOSESPECIAIS (
    TVEIDTAB        INT           NOT NULL,
    TVETPVINCULO    INT           NOT NULL,
    TVECONTEUDO     VARCHAR(100)  NULL,
    KEY IX_TABFIN_VINCULOSESPECIAIS (TVEIDTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Eligibility rules (REGRAS_ELEGIBILIDADE.RECODELI) of a TabFin.
CREATE TABLE IF NOT EXISTS TABFIN_REGRAS_ELEGIBILIDADE (
    TRIDTAB         INT           NOT NULL,
    TRCODELI        INT           NOT NULL,
    PRIMARY KEY (TRIDTAB, TRCODELI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Flat financing-table rows, one per promoter / employer / proposal type (TFCODCAT) / term, as the simulation reads
-- them. Written directly (BoTabelaFinanciamento, TFIDTAB 0) or generated from a TabFin by
-- IXTEREN_SP_TABFIN_SINCRONIZAR_V18 (TFIDTAB = the TabFin). TFCOEFICIENTE: instalment per unit financed
-- (price table) at TFTAXA percent a month over TFPRAZO months. TFAGIOMIN: the band's minimum premium.
CREATE TABLE IF NOT EXISTS TABELA_FINANCIAMENTO (
    TFID                 INT           NOT NULL AUTO_INCREMENT,
    TFIDTAB              INT           NOT NULL DEFAULT 0,
    TFCODPROM            INT           NOT NULL DEFAULT 0,
    TFCODEMPR            INT           NOT NULL DEFAULT 0,
    TFCODCAT             INT           NOT NULL DEFAULT 0,
    TFCODTAB             VARCHAR(30)   NOT NULL,
    TFNOMETAB            VARCHAR(100)  NOT NULL DEFAULT '',
    TFPRAZO              INT           NOT NULL DEFAULT 0,
    TFCOEFICIENTE        DOUBLE        NOT NULL DEFAULT 0,
    TFTAXA               DOUBLE        NOT NULL DEFAULT 0,
    TFTXCUSTO            DOUBLE        NOT NULL DEFAULT 0,
    TFVLRDESP            DECIMAL(15,2) NOT NULL DEFAULT 0,
    TFCARENCIA           INT           NOT NULL DEFAULT 0,
    TFPERCCMSS           DOUBLE        NOT NULL DEFAULT 0,
    TFPERCCESS           DOUBLE        NOT NULL DEFAULT 0,
    TFAGIOMIN            DOUBLE        NOT NULL DEFAULT 0,
    TFONLINE             CHAR(1)       NOT NULL DEFAULT 'N',
    TFCODPROD            INT           NOT NULL DEFAULT 0,
    TFCODPRDEXT          VARCHAR(50)   NOT NULL DEFAULT '',
    TFATIVO              CHAR(1)       NOT NULL DEFAULT 'S',
    TFTPCALC             INT           NOT NULL DEFAULT 0,
    TFTPFORMALIZ         VARCHAR(5)    NOT NULL DEFAULT '',
    TFNRCESS             VARCHAR(50)   NOT NULL DEFAULT '',
    TFNRCESS2            VARCHAR(50)   NOT NULL DEFAULT '',
    TFCODCLUBEBENEFICIOS INT           NOT NULL DEFAULT 0,
    TFEXIBIR             CHAR(1)       NOT NULL DEFAULT 'S',
    TFIDREB              INT           NOT NULL DEFAULT 0,
    TFIDDISTRIBCESS      INT           NOT NULL DEFAULT 0,
    TFVLROPERMIN         DECIMAL(15,2) NOT NULL DEFAULT 0,
    TFTPVLRTC            CHAR(1)       NOT NULL DEFAULT 'F',
    TFVLRTC              DECIMAL(15,4) NOT NULL DEFAULT 0,
    TFUSUCAD             VARCHAR(100)  NOT NULL DEFAULT '',
    TFDTCAD              DATETIME      NOT NULL,
    TFUSUALT             VARCHAR(100)  NOT NULL DEFAULT '',
    TFDTALT              DATETIME      NOT NULL,
    PRIMARY KEY (TFID),
    KEY IX_TABELA_FINANCIAMENTO_PROM (TFCODPROM, TFCODCAT),
    KEY IX_TABELA_FINANCIAMENTO_TAB (TFIDTAB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Release-history codes per proposal type / promoter / employer. TLTPHIST TiposBack.TipoHistoricoLiberacao code
-- ('C', 'D', 'L').
CREATE TABLE IF NOT EXISTS TABELA_LIBERACOES (
    TLTPPROP        INT           NOT NULL,
    TLCODPROM       INT           NOT NULL,
    TLCODEMPR       INT           NOT NULL,
    TLCODHIST       VARCHAR(20)   NOT NULL,
    TLTPHIST        CHAR(1)       NOT NULL DEFAULT '',
    TLDESCR         VARCHAR(200)  NOT NULL DEFAULT '',
    PRIMARY KEY (TLTPPROP, TLCODPROM, TLCODEMPR, TLCODHIST)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Eligibility rules and their criteria. Each criterion column holds interval specs as RegraElegibilidadeCriterio
-- parses them ('[10-20)', '100000.01', '0-2000.00', ';'-separated lists); blank = no restriction.
CREATE TABLE IF NOT EXISTS REGRAS_ELEGIBILIDADE (
    RECODELI        INT           NOT NULL AUTO_INCREMENT,
    RENOMEELI       VARCHAR(100)  NOT NULL,
    RECODMOTOR      INT           NOT NULL DEFAULT 0,
    RENRCESS        VARCHAR(50)   NULL,
    PRIMARY KEY (RECODELI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS REGRAS_ELEGIBILIDADE_CRITERIO (
    ECCODCRIT       INT           NOT NULL AUTO_INCREMENT,
    ECCODELI        INT           NOT NULL,
    ECCAPSOC        VARCHAR(200)  NULL,
    ECMARGEM        VARCHAR(200)  NULL,
    ECVINCEMPR      VARCHAR(200)  NULL,
    ECPRAZO         VARCHAR(200)  NULL,
    PRIMARY KEY (ECCODCRIT),
    KEY IX_REGRAS_ELEGIBILIDADE_CRITERIO (ECCODELI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Assignment (cessão) distributions. DCSTATUS DistribuicaoCessaoStatus DefaultValue ('A' active, 'D' disabled).
-- Detail rows: a CPF whose last proposal at the employer is at most DDQTDEDIAS days old gets DDNRCESS / DDIDREB
-- (the smallest window that covers it). Deleted details keep their row, stamped with DDUSUEXC / DDDTEXC.
CREATE TABLE IF NOT EXISTS DISTRIBUICAO_CESSAO (
    DCIDDISTCESS    INT           NOT NULL AUTO_INCREMENT,
    DCNOMEDIST      VARCHAR(100)  NOT NULL,
    DCSTATUS        CHAR(1)       NOT NULL DEFAULT 'A',
    PRIMARY KEY (DCIDDISTCESS)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS DISTRIBUICAO_CESSAO_DETALHES (
    DDIDDISTCESS    INT           NOT NULL,
    DDNRSEQ         INT           NOT NULL,
    DDQTDEDIAS      INT           NOT NULL,
    DDNRCESS        VARCHAR(50)   NOT NULL DEFAULT '',
    DDIDREB         INT           NOT NULL DEFAULT 0,
    DDUSUEXC        VARCHAR(100)  NULL,
    DDDTEXC         DATETIME      NULL,
    PRIMARY KEY (DDIDDISTCESS, DDNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Employer refin/purchase rules: minimum change (troco) per financed-value range.
CREATE TABLE IF NOT EXISTS EMPREGADOR_REFINCOMPRA (
    RCCODEMPR       INT           NOT NULL,
    RCVLRFININI     DECIMAL(15,2) NOT NULL,
    RCVLRFINFIM     DECIMAL(15,2) NOT NULL,
    RCVLRTROCOMIN   DECIMAL(15,2) NOT NULL DEFAULT 0,
    RCPERCTROCOMIN  DECIMAL(9,4)  NOT NULL DEFAULT 0,
    KEY IX_EMPREGADOR_REFINCOMPRA (RCCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Employers whose contracts an employer (RRCODEMPR) may look up for refin.
CREATE TABLE IF NOT EXISTS EMPREGADOR_REFIN_CONSULTA (
    RRCODEMPR         INT         NOT NULL,
    RRCODEMPRCONSULTA INT         NOT NULL,
    PRIMARY KEY (RRCODEMPR, RRCODEMPRCONSULTA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Cession rules for refin/purchase: paid-instalment range -> instalment increase and FIDC.
CREATE TABLE IF NOT EXISTS REGRA_CESSAO_REFINCOMPRA (
    RGCODIGO        INT           NOT NULL AUTO_INCREMENT,
    RGCODEMPR       INT           NOT NULL,
    RGCODFIDC       INT           NOT NULL DEFAULT 0,
    RGQTDPARCPAGDE  INT           NOT NULL DEFAULT 0,
    RGQTDPARCPAGATE INT           NOT NULL DEFAULT 0,
    RGPERCAUMPARC   DECIMAL(9,4)  NOT NULL DEFAULT 0,
    PRIMARY KEY (RGCODIGO),
    KEY IX_REGRA_CESSAO_REFINCOMPRA (RGCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Overdue-balance / instalment-value rules for refin/purchase. RSVTPCALC TipoCalculoRegrasSaldoValorParcela
-- (1 balance, 2 instalment value).
CREATE TABLE IF NOT EXISTS REGRA_SALDOVLRPARC_REFINCOMPRA (
    RSVCODEMPR      INT           NOT NULL,
    RSVTPCALC       INT           NOT NULL,
    RSVVALORINI     DECIMAL(15,2) NOT NULL,
    RSVVALORFIM     DECIMAL(15,2) NOT NULL,
    RSVPERCAUMENTO  DECIMAL(9,4)  NOT NULL DEFAULT 0,
    KEY IX_REGRA_SALDOVLRPARC_REFINCOMPRA (RSVCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Credit-bureau query plans (one row per version PCNRSEQ), their lines per source / method (PDCODFONTE
-- TiposBack.TipoConsultaFonte, PDMETODO MetodoConsultaFonte): PDQTD queries a month plus PDQTDADIC extra ones.
-- A promoter uses the plan in its PRCODPLANO. PLANOCONSULTA_CONSUMO: the queries made, counted per calendar month.
CREATE TABLE IF NOT EXISTS PLANOCONSULTA (
    PCCODPLANO      INT           NOT NULL AUTO_INCREMENT,
    PCNRSEQ         INT           NOT NULL,
    PCNOMEPLANO     VARCHAR(100)  NOT NULL,
    PCTPPLANO       VARCHAR(10)   NOT NULL DEFAULT '',
    PCDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (PCCODPLANO, PCNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PLANOCONSULTA_DETALHES (
    PDCODPLANO      INT           NOT NULL,
    PDNRSEQ         INT           NOT NULL,
    PDCODFONTE      INT           NOT NULL,
    PDMETODO        INT           NOT NULL,
    PDQTD           INT           NOT NULL DEFAULT 0,
    PDQTDADIC       INT           NOT NULL DEFAULT 0,
    PDVLRUNIT       DECIMAL(15,4) NOT NULL DEFAULT 0,
    KEY IX_PLANOCONSULTA_DETALHES (PDCODPLANO, PDNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PLANOCONSULTA_CONSUMO (
    PUID            INT           NOT NULL AUTO_INCREMENT,
    PUCODPROM       INT           NOT NULL,
    PUCODLOJA       INT           NOT NULL DEFAULT 0,
    PUCODFONTE      INT           NOT NULL,
    PUMETODO        INT           NOT NULL,
    PUDTCONS        DATETIME      NOT NULL,
    PRIMARY KEY (PUID),
    KEY IX_PLANOCONSULTA_CONSUMO (PUCODPROM, PUDTCONS)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- IXTEREN.Consig sales hierarchy and small registries (BoMatriz, BoGerente, BoOperador, BoLoja, BoFiltro,
-- BoMotivosRecusa, BoSeguradora, BoMotorCredito, BoProfissao/BoUtil, BoTituloCapitalizacao, BoQuestionarioAuxBR;
-- procedures in db/procedures/DispatcherMatriz.sql, DispatcherGerente.sql, DispatcherOperador.sql, DispatcherLoja.sql,
-- DispatcherFiltro.sql, DispatcherMotivosRecusa.sql, DispatcherSeguradora.sql, DispatcherMotorCredito.sql,
-- DispatcherProfissoes.sql, DispatcherUtil.sql, DispatcherTituloCapitalizacao.sql, DispatcherQuestionarioAuxBR.sql).
-- Hierarchy: MATRIZ <- PROMOTORA.PRCODMAT <- GERENTE.GECODPROM <- OPERADOR.OPCODGER <- LOJA.LOCODOPE.
-- Active flags (MAATIVO, GEATIVO, OPATIVO, LOATIVO, MRATIVO) hold TiposConsig.ConverterTipoSituacao codes ('S' ativo,
-- 'N' inativo, 'P' pendente); other flags 'S'/'N'. Procedures that take a login scope to the login's promoters
-- (origins of type 'P' in product Consignado (1) of bpoaceconsig.ORIGEM_USUARIO), as DispatcherPromotora's do.

-- Head offices. MAJ17USER / MAJ17SENHA / MAJ17IDCOMP: J17 credentials of the head office.
CREATE TABLE IF NOT EXISTS MATRIZ (
    MACODMAT        INT           NOT NULL AUTO_INCREMENT,
    MANOMEMAT       VARCHAR(200)  NOT NULL DEFAULT '',
    MACNPJ          VARCHAR(20)   NULL,
    MACEPCOM        VARCHAR(10)   NULL,
    MAENDCOM        VARCHAR(200)  NULL,
    MANRENDCOM      VARCHAR(20)   NULL,
    MACMPLTOCOM     VARCHAR(100)  NULL,
    MABAICOM        VARCHAR(100)  NULL,
    MACIDCOM        VARCHAR(100)  NULL,
    MAUFCOM         CHAR(2)       NULL,
    MADDDCOM        VARCHAR(3)    NULL,
    MAFONECOM       VARCHAR(20)   NULL,
    MADDDCEL        VARCHAR(3)    NULL,
    MAFONECEL       VARCHAR(20)   NULL,
    MAEMAIL         VARCHAR(200)  NULL,
    MAATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    MASEPPRODLOJA   CHAR(1)       NOT NULL DEFAULT 'N',
    MANRBCO         VARCHAR(10)   NULL,
    MANRAGE         VARCHAR(10)   NULL,
    MANRCONTA       VARCHAR(20)   NULL,
    MACONTADV       VARCHAR(2)    NULL,
    MAJ17USER       VARCHAR(100)  NULL,
    MAJ17SENHA      VARCHAR(200)  NULL,
    MAJ17IDCOMP     VARCHAR(100)  NULL,
    MAUSUCAD        VARCHAR(100)  NULL,
    MADTCAD         DATETIME      NOT NULL,
    MAUSUALT        VARCHAR(100)  NULL,
    MADTALT         DATETIME      NOT NULL,
    PRIMARY KEY (MACODMAT),
    KEY IX_MATRIZ_CNPJ (MACNPJ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Account managers of a promoter.
CREATE TABLE IF NOT EXISTS GERENTE (
    GECODGER        INT           NOT NULL AUTO_INCREMENT,
    GECODPROM       INT           NOT NULL,
    GENOMEGER       VARCHAR(200)  NOT NULL DEFAULT '',
    GECPF           VARCHAR(14)   NULL,
    GEATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    GENROCERT       VARCHAR(50)   NULL,
    GECEPCOM        VARCHAR(10)   NULL,
    GEENDCOM        VARCHAR(200)  NULL,
    GENRENDCOM      VARCHAR(20)   NULL,
    GECMPLTOCOM     VARCHAR(100)  NULL,
    GEBAICOM        VARCHAR(100)  NULL,
    GECIDCOM        VARCHAR(100)  NULL,
    GEUFCOM         CHAR(2)       NULL,
    GEDDDCOM        VARCHAR(3)    NULL,
    GEFONECOM       VARCHAR(20)   NULL,
    GEDDDCEL        VARCHAR(3)    NULL,
    GEFONECEL       VARCHAR(20)   NULL,
    GEEMAIL         VARCHAR(200)  NULL,
    GEUSUCAD        VARCHAR(100)  NULL,
    GEDTCAD         DATETIME      NOT NULL,
    GEUSUALT        VARCHAR(100)  NULL,
    GEDTALT         DATETIME      NOT NULL,
    PRIMARY KEY (GECODGER),
    KEY IX_GERENTE_PROM (GECODPROM),
    KEY IX_GERENTE_CPF (GECPF)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Operators of a manager. OPEMAIL: e-mails, each followed by ';'; OPCODEXT: the operator's bank code
-- (Operador.CodigoBanco); OPDTEXPCERT: certificate expiry (stored only).
CREATE TABLE IF NOT EXISTS OPERADOR (
    OPCODOPE        INT           NOT NULL AUTO_INCREMENT,
    OPCODGER        INT           NOT NULL,
    OPNOMEOPE       VARCHAR(200)  NOT NULL DEFAULT '',
    OPCPF           VARCHAR(14)   NULL,
    OPNROCERT       VARCHAR(50)   NULL,
    OPDTEXPCERT     DATETIME      NOT NULL,
    OPCEPCOM        VARCHAR(10)   NULL,
    OPENDCOM        VARCHAR(200)  NULL,
    OPNRENDCOM      VARCHAR(20)   NULL,
    OPCMPLTOCOM     VARCHAR(100)  NULL,
    OPBAICOM        VARCHAR(100)  NULL,
    OPCIDCOM        VARCHAR(100)  NULL,
    OPUFCOM         CHAR(2)       NULL,
    OPDDDCOM        VARCHAR(3)    NULL,
    OPFONECOM       VARCHAR(20)   NULL,
    OPDDDCEL        VARCHAR(3)    NULL,
    OPFONECEL       VARCHAR(20)   NULL,
    OPEMAIL         VARCHAR(1000) NULL,
    OPATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    OPCODEXT        VARCHAR(20)   NULL,
    OPUSUCAD        VARCHAR(100)  NULL,
    OPDTCAD         DATETIME      NOT NULL,
    OPUSUALT        VARCHAR(100)  NULL,
    OPDTALT         DATETIME      NOT NULL,
    PRIMARY KEY (OPCODOPE),
    KEY IX_OPERADOR_GER (OPCODGER),
    KEY IX_OPERADOR_CPF (OPCPF)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Stores of an operator. LOTPPESSOA ConverterTipoPessoa ('F'/'J'); LOTPRET ConverterTipoRetencaoLoja ('P' propria,
-- 'T' terceiro, 'N' none); LOCODLOJARET: the store that retains for this one; LOCODPLANO: query plan (PLANOCONSULTA).
CREATE TABLE IF NOT EXISTS LOJA (
    LOCODLOJA       INT           NOT NULL AUTO_INCREMENT,
    LOCODOPE        INT           NOT NULL,
    LONOMELOJA      VARCHAR(200)  NOT NULL DEFAULT '',
    LOTPPESSOA      CHAR(1)       NULL,
    LOCNPJ          VARCHAR(20)   NULL,
    LOPORTE         VARCHAR(50)   NULL,
    LOSITCAD        VARCHAR(50)   NULL,
    LOOBS           VARCHAR(1000) NULL,
    LOCEPCOM        VARCHAR(10)   NULL,
    LOENDCOM        VARCHAR(200)  NULL,
    LONRENDCOM      VARCHAR(20)   NULL,
    LOCMPLTOCOM     VARCHAR(100)  NULL,
    LOBAICOM        VARCHAR(100)  NULL,
    LOCIDCOM        VARCHAR(100)  NULL,
    LOUFCOM         CHAR(2)       NULL,
    LODDDCOM        VARCHAR(3)    NULL,
    LOFONECOM       VARCHAR(20)   NULL,
    LODDDCEL        VARCHAR(3)    NULL,
    LOFONECEL       VARCHAR(20)   NULL,
    LOEMAIL         VARCHAR(200)  NULL,
    LOATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    LONOMEBENEF     VARCHAR(200)  NULL,
    LOCGCBENEF      VARCHAR(20)   NULL,
    LONRBCO         VARCHAR(10)   NULL,
    LONRAGE         VARCHAR(10)   NULL,
    LOAGEDV         VARCHAR(2)    NULL,
    LONRCONTA       VARCHAR(20)   NULL,
    LOCONTADV       VARCHAR(2)    NULL,
    LOSCORE         CHAR(1)       NOT NULL DEFAULT 'N',
    LOCODPLANO      INT           NOT NULL DEFAULT 0,
    LOBALCAO        CHAR(1)       NOT NULL DEFAULT 'N',
    LOBLOQNP        CHAR(1)       NOT NULL DEFAULT 'N',
    LOTPRET         CHAR(1)       NOT NULL DEFAULT 'N',
    LOCODLOJARET    INT           NOT NULL DEFAULT 0,
    LOCRECI         INT           NOT NULL DEFAULT 0,
    LOUSUCAD        VARCHAR(100)  NULL,
    LODTCAD         DATETIME      NOT NULL,
    LOUSUALT        VARCHAR(100)  NULL,
    LODTALT         DATETIME      NOT NULL,
    PRIMARY KEY (LOCODLOJA),
    KEY IX_LOJA_OPE (LOCODOPE),
    KEY IX_LOJA_CNPJ (LOCNPJ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Products a store works with (PRODUTO.PRCODPROD); read by BoLoja.ConsultarLojaProdutos_*, no library method writes it.
CREATE TABLE IF NOT EXISTS LOJA_PRODUTO (
    LPCODLOJA       INT           NOT NULL,
    LPCODPROD       INT           NOT NULL,
    PRIMARY KEY (LPCODLOJA, LPCODPROD)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Saved search filters per user. FITPFILTRO ConverterTipoFiltro number (1..7); FIFILTRO: the serialized filter;
-- FIUSUCAD: the user's code.
CREATE TABLE IF NOT EXISTS FILTRO (
    FICOD           INT           NOT NULL AUTO_INCREMENT,
    FITITULO        VARCHAR(200)  NULL,
    FITPFILTRO      INT           NOT NULL DEFAULT 0,
    FIFILTRO        TEXT          NULL,
    FIUSUCAD        INT           NOT NULL,
    FIDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (FICOD),
    KEY IX_FILTRO_USU (FIUSUCAD, FITPFILTRO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Refusal / pending reasons. MRTPMOTI ConverterTipoMotivo ('R' recusa, 'P' pendencia).
CREATE TABLE IF NOT EXISTS MOTIVO_RECUSA (
    MRCODMOTI       INT           NOT NULL AUTO_INCREMENT,
    MRTPMOTI        CHAR(1)       NOT NULL,
    MRDESCRICAO     VARCHAR(500)  NULL,
    MRATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    PRIMARY KEY (MRCODMOTI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Insurers (PROPOSTA.PRCODSEG, PRODUTO's insurer). SGNRCC / SGNRCCDV / SGNRCNPJCC / SGNOMECC: the insurer's bank account.
CREATE TABLE IF NOT EXISTS SEGURADORA (
    SGCODSEG        INT           NOT NULL AUTO_INCREMENT,
    SGNOMESEG       VARCHAR(200)  NULL,
    SGCNPJ          VARCHAR(20)   NULL,
    SGNRAPOLICE     VARCHAR(50)   NULL,
    SGPRODUTO       VARCHAR(200)  NULL,
    SGESTIPULANTE   VARCHAR(200)  NULL,
    SGSECURITIZADOR VARCHAR(200)  NULL,
    SGNRBCO         VARCHAR(10)   NULL,
    SGNRAGE         VARCHAR(10)   NULL,
    SGNRCC          VARCHAR(20)   NULL,
    SGNRCCDV        VARCHAR(2)    NULL,
    SGNRCNPJCC      VARCHAR(20)   NULL,
    SGNOMECC        VARCHAR(200)  NULL,
    PRIMARY KEY (SGCODSEG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Credit engines (PROPOSTA.PRCODMOTORAPROVADOR); MTORDEM: display order. No library method writes it.
CREATE TABLE IF NOT EXISTS MOTOR_CREDITO (
    MTCODMOTOR      INT           NOT NULL,
    MTNOME          VARCHAR(100)  NOT NULL DEFAULT '',
    MTATIVO         CHAR(1)       NOT NULL DEFAULT 'S',
    MTORDEM         INT           NOT NULL DEFAULT 0,
    PRIMARY KEY (MTCODMOTOR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Professions. PFCODCLASSE ConverterNaturezaOcupacao number (1..10); PFCODIGO: the profession's own code;
-- PFIDEXT: a partner's id for it.
CREATE TABLE IF NOT EXISTS PROFISSAO (
    PFCODPROF       INT           NOT NULL AUTO_INCREMENT,
    PFCODCLASSE     INT           NOT NULL,
    PFCODIGO        VARCHAR(50)   NULL,
    PFDESCRICAO     VARCHAR(200)  NULL,
    PFIDEXT         VARCHAR(100)  NULL,
    PRIMARY KEY (PFCODPROF),
    KEY IX_PROFISSAO_CLASSE (PFCODCLASSE),
    KEY IX_PROFISSAO_IDEXT (PFIDEXT)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Capitalization bonds of a proposal.
CREATE TABLE IF NOT EXISTS TITULO_CAPITALIZACAO (
    TCID            INT           NOT NULL AUTO_INCREMENT,
    TCNRPROP        INT           NOT NULL,
    TCDATAEMISSAO   DATETIME      NOT NULL,
    TCNUMEROTITULO  VARCHAR(50)   NULL,
    TCNUMEROSERIE   VARCHAR(50)   NULL,
    TCCHAVEUNICA    VARCHAR(100)  NULL,
    TCNUMEROSORTE   VARCHAR(50)   NULL,
    TCCODTIPONUMERO VARCHAR(20)   NULL,
    TCCODEXTERNO    VARCHAR(100)  NULL,
    PRIMARY KEY (TCID),
    KEY IX_TITULO_CAPITALIZACAO_PROP (TCNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- AuxBR questionnaire of a proposal: seven yes/no answers ('S'/'N').
CREATE TABLE IF NOT EXISTS PROPOSTA_QUESTIONARIO (
    PQNRPROP        INT           NOT NULL,
    PQRESP1         CHAR(1)       NOT NULL,
    PQRESP2         CHAR(1)       NOT NULL,
    PQRESP3         CHAR(1)       NOT NULL,
    PQRESP4         CHAR(1)       NOT NULL,
    PQRESP5         CHAR(1)       NOT NULL,
    PQRESP6         CHAR(1)       NOT NULL,
    PQRESP7         CHAR(1)       NOT NULL,
    PQUSUCAD        VARCHAR(100)  NULL,
    PQDTCAD         DATETIME      NOT NULL,
    PQUSUALT        VARCHAR(100)  NULL,
    PQDTALT         DATETIME      NULL,
    PRIMARY KEY (PQNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- IXTEREN.Consig customers (DispatcherCliente; procedures in db/procedures/DispatcherCliente.sql).
-- Codes as the DAL writes them: CLTPFJ 'F'/'J'; CLSEXO 'M'/'F'/'N'; CLESTCIV, CLTPRESID, CLNATOCUP, CLTPCONTA,
-- CLDTPCONTA the TiposConsig numbers; CLTIPOINST ConverterTipoInstalacao number; CLESPBENEF ConverterEspecieBeneficio
-- code; CLCNH 'S'/'N'; CLTIPOCHAVEPIX TipoChavePix DefaultValue. CLNRBENEF is also the customer's matricula.
-- Dates not informed hold 0001-01-01 (DateTime.MinValue), as the DAL sends them.
CREATE TABLE IF NOT EXISTS CLIENTE (
    CLCODCLI        INT          NOT NULL AUTO_INCREMENT,
    CLNOMECLI       VARCHAR(200) NOT NULL DEFAULT '',
    CLTPFJ          CHAR(1)      NOT NULL DEFAULT 'F',
    CLCPF           VARCHAR(20)  NOT NULL DEFAULT '',
    CLDTNASC        DATETIME     NOT NULL DEFAULT '0001-01-01',
    CLRG            VARCHAR(30)  NULL,
    CLDTEMISS       DATETIME     NOT NULL DEFAULT '0001-01-01',
    CLRGLOCEMI      VARCHAR(30)  NULL,
    CLRGUFEMI       VARCHAR(2)   NULL,
    CLNATUCID       VARCHAR(100) NULL,
    CLNATUUF        VARCHAR(2)   NULL,
    CLSEXO          CHAR(1)      NOT NULL DEFAULT 'N',
    CLESTCIV        INT          NOT NULL DEFAULT 0,
    CLTPRESID       INT          NOT NULL DEFAULT 0,
    CLTEMPRESID     VARCHAR(10)  NULL,
    CLNOMEPAI       VARCHAR(200) NULL,
    CLNOMEMAE       VARCHAR(200) NULL,
    CLCNH           CHAR(1)      NOT NULL DEFAULT 'N',
    CLNATOCUP       INT          NOT NULL DEFAULT 0,
    CLEMPRESA       VARCHAR(200) NULL,
    CLDTADMIS       DATETIME     NOT NULL DEFAULT '0001-01-01',
    CLCODPROF       INT          NOT NULL DEFAULT 0,
    CLCARGO         VARCHAR(100) NULL,
    CLCNPJEMP       VARCHAR(20)  NULL,
    CLRENDA         DOUBLE       NOT NULL DEFAULT 0,
    CLRENDAOUT      DOUBLE       NOT NULL DEFAULT 0,
    CLNRBENEF       VARCHAR(30)  NULL,
    CLESPBENEF      VARCHAR(10)  NULL,
    CLMATRINST      VARCHAR(30)  NULL,
    CLIDENTMARG     VARCHAR(50)  NULL,
    CLIDENTMARG2    VARCHAR(50)  NULL,
    CLIDENTMARG3    VARCHAR(50)  NULL,
    CLIDENTMARG4    VARCHAR(50)  NULL,
    CLCODAVERB      VARCHAR(50)  NULL,
    CLMESANOCC      VARCHAR(10)  NULL,
    CLEMPRCAPSOC    DOUBLE       NOT NULL DEFAULT 0,
    CLREF1          VARCHAR(200) NULL,
    CLDDDREF1       VARCHAR(4)   NULL,
    CLFONEREF1      VARCHAR(20)  NULL,
    CLREF2          VARCHAR(200) NULL,
    CLDDDREF2       VARCHAR(4)   NULL,
    CLFONEREF2      VARCHAR(20)  NULL,
    CLCHAVEEXT      VARCHAR(100) NULL,
    CLIDEXT         VARCHAR(100) NULL,
    CLTPCONTA       INT          NOT NULL DEFAULT 0,
    CLBCONR         VARCHAR(10)  NULL,
    CLAGNR          VARCHAR(10)  NULL,
    CLCONTA         VARCHAR(20)  NULL,
    CLCONTADV       VARCHAR(2)   NULL,
    CLTIPOCHAVEPIX  VARCHAR(20)  NULL,
    CLCHAVEPIX      VARCHAR(100) NULL,
    CLDTPCONTA      INT          NOT NULL DEFAULT 0,
    CLDBCONR        VARCHAR(10)  NULL,
    CLDAGNR         VARCHAR(10)  NULL,
    CLDCONTA        VARCHAR(20)  NULL,
    CLDCONTADV      VARCHAR(2)   NULL,
    CLCONJNOME      VARCHAR(200) NULL,
    CLCONJCPF       VARCHAR(20)  NULL,
    CLCONJRG        VARCHAR(30)  NULL,
    CLCONJDTNASC    DATETIME     NOT NULL DEFAULT '0001-01-01',
    CLCONJRENDA     DOUBLE       NOT NULL DEFAULT 0,
    CLEMAIL         VARCHAR(200) NULL,
    CLRAMOATIV      VARCHAR(100) NULL,
    CLTIPOINST      INT          NOT NULL DEFAULT 0,
    CLDTCAD         DATETIME     NOT NULL,
    CLUSUCAD        VARCHAR(100) NULL,
    CLDTALT         DATETIME     NOT NULL,
    CLUSUALT        VARCHAR(100) NULL,
    PRIMARY KEY (CLCODCLI),
    KEY IX_CLIENTE_CPF (CLCPF),
    KEY IX_CLIENTE_NRBENEF (CLNRBENEF)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Addresses of a customer, at most one per type. CETPEND ConverterTipoEndereco (1 residencial, 2 comercial, 3 cobranca).
CREATE TABLE IF NOT EXISTS CLIENTE_ENDERECO (
    CECODCLI        INT          NOT NULL,
    CETPEND         INT          NOT NULL,
    CECEP           VARCHAR(10)  NULL,
    CEEND           VARCHAR(200) NULL,
    CENREND         VARCHAR(20)  NULL,
    CECMPLTO        VARCHAR(100) NULL,
    CEBAIRRO        VARCHAR(100) NULL,
    CECIDADE        VARCHAR(100) NULL,
    CEUF            VARCHAR(2)   NULL,
    CELATITUDE      VARCHAR(30)  NULL,
    CELONGITUDE     VARCHAR(30)  NULL,
    KEY IX_CLIENTE_ENDERECO (CECODCLI, CETPEND)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Phones of a customer. CTTPTEL ConverterTipoTelefone (3 = celular); CTOPERADORA ConverterTipoOperadora; CTNAOPERTURBE 'S'/'N'.
CREATE TABLE IF NOT EXISTS CLIENTE_TELEFONE (
    CTCODCLI        INT          NOT NULL,
    CTTPTEL         INT          NOT NULL,
    CTDDD           VARCHAR(4)   NULL,
    CTFONE          VARCHAR(20)  NULL,
    CTOPERADORA     INT          NOT NULL DEFAULT 0,
    CTNAOPERTURBE   CHAR(1)      NOT NULL DEFAULT 'N',
    KEY IX_CLIENTE_TELEFONE (CTCODCLI),
    KEY IX_CLIENTE_TELEFONE_FONE (CTFONE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Snapshots of a customer record (IncluirHistoricoCliente), newest CHID last; columns as CLIENTE with the CH prefix.
CREATE TABLE IF NOT EXISTS CLIENTE_HISTORICO (
    CHID            INT          NOT NULL AUTO_INCREMENT,
    CHUSUHIST       INT          NOT NULL DEFAULT 0,
    CHDTHIST        DATETIME     NOT NULL,
    CHCODCLI        INT          NOT NULL,
    CHNOMECLI       VARCHAR(200) NOT NULL DEFAULT '',
    CHTPFJ          CHAR(1)      NOT NULL DEFAULT 'F',
    CHCPF           VARCHAR(20)  NOT NULL DEFAULT '',
    CHDTNASC        DATETIME     NOT NULL,
    CHRG            VARCHAR(30)  NULL,
    CHDTEMISS       DATETIME     NOT NULL,
    CHRGLOCEMI      VARCHAR(30)  NULL,
    CHRGUFEMI       VARCHAR(2)   NULL,
    CHNATUCID       VARCHAR(100) NULL,
    CHNATUUF        VARCHAR(2)   NULL,
    CHSEXO          CHAR(1)      NOT NULL DEFAULT 'N',
    CHESTCIV        INT          NOT NULL DEFAULT 0,
    CHTPRESID       INT          NOT NULL DEFAULT 0,
    CHTEMPRESID     VARCHAR(10)  NULL,
    CHNOMEPAI       VARCHAR(200) NULL,
    CHNOMEMAE       VARCHAR(200) NULL,
    CHCNH           CHAR(1)      NOT NULL DEFAULT 'N',
    CHNATOCUP       INT          NOT NULL DEFAULT 0,
    CHEMPRESA       VARCHAR(200) NULL,
    CHDTADMIS       DATETIME     NOT NULL,
    CHCODPROF       INT          NOT NULL DEFAULT 0,
    CHCARGO         VARCHAR(100) NULL,
    CHCNPJEMP       VARCHAR(20)  NULL,
    CHRENDA         DOUBLE       NOT NULL DEFAULT 0,
    CHRENDAOUT      DOUBLE       NOT NULL DEFAULT 0,
    CHNRBENEF       VARCHAR(30)  NULL,
    CHESPBENEF      VARCHAR(10)  NULL,
    CHMATRINST      VARCHAR(30)  NULL,
    CHIDENTMARG     VARCHAR(50)  NULL,
    CHIDENTMARG2    VARCHAR(50)  NULL,
    CHIDENTMARG3    VARCHAR(50)  NULL,
    CHIDENTMARG4    VARCHAR(50)  NULL,
    CHCODAVERB      VARCHAR(50)  NULL,
    CHMESANOCC      VARCHAR(10)  NULL,
    CHREF1          VARCHAR(200) NULL,
    CHDDDREF1       VARCHAR(4)   NULL,
    CHFONEREF1      VARCHAR(20)  NULL,
    CHREF2          VARCHAR(200) NULL,
    CHDDDREF2       VARCHAR(4)   NULL,
    CHFONEREF2      VARCHAR(20)  NULL,
    CHCHAVEEXT      VARCHAR(100) NULL,
    CHIDEXT         VARCHAR(100) NULL,
    CHTPCONTA       INT          NOT NULL DEFAULT 0,
    CHBCONR         VARCHAR(10)  NULL,
    CHAGNR          VARCHAR(10)  NULL,
    CHCONTA         VARCHAR(20)  NULL,
    CHCONTADV       VARCHAR(2)   NULL,
    CHTIPOCHAVEPIX  VARCHAR(20)  NULL,
    CHCHAVEPIX      VARCHAR(100) NULL,
    CHDTPCONTA      INT          NOT NULL DEFAULT 0,
    CHDBCONR        VARCHAR(10)  NULL,
    CHDAGNR         VARCHAR(10)  NULL,
    CHDCONTA        VARCHAR(20)  NULL,
    CHDCONTADV      VARCHAR(2)   NULL,
    CHCONJNOME      VARCHAR(200) NULL,
    CHCONJCPF       VARCHAR(20)  NULL,
    CHCONJRG        VARCHAR(30)  NULL,
    CHCONJDTNASC    DATETIME     NOT NULL,
    CHCONJRENDA     DOUBLE       NOT NULL DEFAULT 0,
    CHEMAIL         VARCHAR(200) NULL,
    CHRAMOATIV      VARCHAR(100) NULL,
    CHTIPOINST      INT          NOT NULL DEFAULT 0,
    CHDTCAD         DATETIME     NOT NULL,
    CHUSUCAD        VARCHAR(100) NULL,
    CHDTALT         DATETIME     NOT NULL,
    CHUSUALT        VARCHAR(100) NULL,
    PRIMARY KEY (CHID),
    KEY IX_CLIENTE_HISTORICO_CLI (CHCODCLI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Registration checks of a customer for a proposal (ValidarCadastroCliente): who validated and when.
CREATE TABLE IF NOT EXISTS CLIENTE_VALIDACAO (
    CVID            INT          NOT NULL AUTO_INCREMENT,
    CVCODCLI        INT          NOT NULL,
    CVNRPROP        INT          NOT NULL,
    CVUSUVAL        INT          NOT NULL,
    CVDTVAL         DATETIME     NOT NULL,
    PRIMARY KEY (CVID),
    KEY IX_CLIENTE_VALIDACAO_CLI (CVCODCLI, CVNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Customer data-access consents (DispatcherClienteAutorizacao). CATIPOAUTORIZ LayoutConsignacao DefaultValue (e.g. '38');
-- the partner's JSON answer in IXTEREN_TAB_CLIENTE_AUTORIZACAO_RESPONSE, one per consent.
CREATE TABLE IF NOT EXISTS IXTEREN_TAB_CLIENTE_AUTORIZACAO (
    CAID            INT           NOT NULL AUTO_INCREMENT,
    CATIPOAUTORIZ   VARCHAR(30)   NOT NULL,
    CACPF           VARCHAR(20)   NOT NULL,
    CANOMECLI       VARCHAR(200)  NULL,
    CADTNASC        DATETIME      NOT NULL,
    CAREPRLEGAL     VARCHAR(20)   NULL,
    CAEMAIL         VARCHAR(200)  NULL,
    CADDD           VARCHAR(4)    NULL,
    CACELULAR       VARCHAR(20)   NULL,
    CATOKEN         VARCHAR(1000) NULL,
    CADTCAD         DATETIME      NOT NULL,
    CADTEXP         DATETIME      NOT NULL,
    CAUSUCAD        VARCHAR(100)  NULL,
    PRIMARY KEY (CAID),
    KEY IX_CLIENTE_AUTORIZACAO_CPF (CACPF, CATIPOAUTORIZ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS IXTEREN_TAB_CLIENTE_AUTORIZACAO_RESPONSE (
    CRCAID          INT           NOT NULL,
    CRJSON          LONGTEXT      NULL,
    PRIMARY KEY (CRCAID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Customers of retention proposals (DispatcherClienteRetencao), CRNRSEQ 1, 2, ... per proposal. CRCPF formatted;
-- CRSEXO 'M'/'F'/'N'; CRESTCIV ConverterEstadoCivil number; CRUSUCAD user code. Address in CLIENTE_RETENCAO_ENDERECO.
CREATE TABLE IF NOT EXISTS CLIENTE_RETENCAO (
    CRNRPROPRT      INT          NOT NULL,
    CRNRSEQ         INT          NOT NULL,
    CRCPF           VARCHAR(20)  NOT NULL DEFAULT '',
    CRNOMECLI       VARCHAR(200) NULL,
    CRDTNASC        DATETIME     NOT NULL,
    CRNRMATR        VARCHAR(30)  NULL,
    CRSEXO          CHAR(1)      NOT NULL DEFAULT 'N',
    CRESTCIV        INT          NOT NULL DEFAULT 0,
    CRNOMEPAI       VARCHAR(200) NULL,
    CRNOMEMAE       VARCHAR(200) NULL,
    CRREF1          VARCHAR(200) NULL,
    CRDDDREF1       VARCHAR(4)   NULL,
    CRFONEREF1      VARCHAR(20)  NULL,
    CRREF2          VARCHAR(200) NULL,
    CRDDDREF2       VARCHAR(4)   NULL,
    CRFONEREF2      VARCHAR(20)  NULL,
    CRCONJNOME      VARCHAR(200) NULL,
    CRCONJCPF       VARCHAR(20)  NULL,
    CREMAIL         VARCHAR(200) NULL,
    CRDDDFIS        VARCHAR(4)   NULL,
    CRFONEFIS       VARCHAR(20)  NULL,
    CRDDDCOM        VARCHAR(4)   NULL,
    CRFONECOM       VARCHAR(20)  NULL,
    CRDDDCEL        VARCHAR(4)   NULL,
    CRFONECEL       VARCHAR(20)  NULL,
    CRUSUCAD        INT          NOT NULL DEFAULT 0,
    CRDTCAD         DATETIME     NOT NULL,
    PRIMARY KEY (CRNRPROPRT, CRNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS CLIENTE_RETENCAO_ENDERECO (
    RENRPROPRT      INT          NOT NULL,
    RENRSEQ         INT          NOT NULL,
    RETPEND         INT          NOT NULL,
    RECEP           VARCHAR(10)  NULL,
    REEND           VARCHAR(200) NULL,
    RENREND         VARCHAR(20)  NULL,
    RECMPLTO        VARCHAR(100) NULL,
    REBAIRRO        VARCHAR(100) NULL,
    RECIDADE        VARCHAR(100) NULL,
    REUF            VARCHAR(2)   NULL,
    KEY IX_CLIENTE_RETENCAO_ENDERECO (RENRPROPRT, RENRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Loan applicants (DispatcherProponente) and their phones (PTTPTEL / PTOPERADORA as CLIENTE_TELEFONE).
CREATE TABLE IF NOT EXISTS PROPONENTE (
    PCCODPROP       INT          NOT NULL AUTO_INCREMENT,
    PCCODCLI        INT          NOT NULL DEFAULT 0,
    PCNOMECLI       VARCHAR(200) NOT NULL DEFAULT '',
    PCCPF           VARCHAR(20)  NULL,
    PCDTNASC        DATETIME     NOT NULL,
    PCNRBENEF       VARCHAR(30)  NULL,
    PCEMAIL         VARCHAR(200) NULL,
    PCDTCAD         DATETIME     NOT NULL,
    PCUSUCAD        VARCHAR(100) NULL,
    PRIMARY KEY (PCCODPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPONENTE_TELEFONE (
    PTCODPROP       INT          NOT NULL,
    PTTPTEL         INT          NOT NULL,
    PTDDD           VARCHAR(4)   NULL,
    PTFONE          VARCHAR(20)  NULL,
    PTOPERADORA     INT          NOT NULL DEFAULT 0,
    KEY IX_PROPONENTE_TELEFONE (PTCODPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Credilink bureau look-ups kept per CPF (DispatcherConsultaCredilink); the newest CKDTCNS is the one served.
-- CKOBITO / CKPEP 'S'/'N'.
CREATE TABLE IF NOT EXISTS CONSULTA_CREDILINK (
    CKID            INT          NOT NULL AUTO_INCREMENT,
    CKCPF           VARCHAR(20)  NOT NULL,
    CKDTCNS         DATETIME     NOT NULL,
    CKDTNASC        DATETIME     NULL,
    CKCIDNATAL      VARCHAR(100) NULL,
    CKEMAIL         VARCHAR(200) NULL,
    CKENDBAI        VARCHAR(100) NULL,
    CKENDCEP        VARCHAR(10)  NULL,
    CKENDCID        VARCHAR(100) NULL,
    CKENDCMP        VARCHAR(100) NULL,
    CKENDLOG        VARCHAR(200) NULL,
    CKENDNUM        VARCHAR(20)  NULL,
    CKENDUF         VARCHAR(2)   NULL,
    CKESTCIVIL      VARCHAR(30)  NULL,
    CKOBITO         CHAR(1)      NOT NULL DEFAULT 'N',
    CKPEP           CHAR(1)      NOT NULL DEFAULT 'N',
    CKNOME          VARCHAR(200) NULL,
    CKNOMEMAE       VARCHAR(200) NULL,
    CKNOMEPAI       VARCHAR(200) NULL,
    CKRGNUM         VARCHAR(30)  NULL,
    CKSTSRECEITA    VARCHAR(50)  NULL,
    CKUFNASC        VARCHAR(2)   NULL,
    CKUSUCNS        VARCHAR(100) NULL,
    CKSEXO          VARCHAR(10)  NULL,
    CKRENDA         DOUBLE       NOT NULL DEFAULT 0,
    PRIMARY KEY (CKID),
    KEY IX_CONSULTA_CREDILINK_CPF (CKCPF, CKDTCNS)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Benefit clubs (DispatcherClubeBeneficios). CBTPCLUBE / CBTPCALCULO / CBTPBASECALCULO the TiposConsig numbers;
-- CBATIVO ConverterTipoSituacao code ('S' active, 'N' inactive); CBEXIBIRUSUARIOEXTERNO 'S'/'N'; waiting periods in days.
CREATE TABLE IF NOT EXISTS CLUBE_BENEFICIOS (
    CBCOD                       INT          NOT NULL AUTO_INCREMENT,
    CBNOME                      VARCHAR(100) NOT NULL DEFAULT '',
    CBCODPRODUTO                INT          NOT NULL DEFAULT 0,
    CBVIGENCIA                  INT          NOT NULL DEFAULT 0,
    CBRENOVACAO                 VARCHAR(10)  NULL,
    CBTEMPOCARENCIACANCELAMENTO INT          NOT NULL DEFAULT 0,
    CBUSUCAD                    INT          NOT NULL DEFAULT 0,
    CBDTCAD                     DATETIME     NOT NULL,
    CBVALOR                     DOUBLE       NOT NULL DEFAULT 0,
    CBTEMPOCARENCIAALTERACAO    INT          NOT NULL DEFAULT 0,
    CBCODHISTORICOFINANCEIRO    INT          NOT NULL DEFAULT 0,
    CBCODTABELAFINANCIAMENTO    VARCHAR(30)  NULL,
    CBAPOLICE                   VARCHAR(50)  NULL,
    CBTPCLUBE                   INT          NOT NULL DEFAULT 0,
    CBATIVO                     CHAR(1)      NOT NULL DEFAULT 'S',
    CBTPCALCULO                 INT          NOT NULL DEFAULT 0,
    CBTPBASECALCULO             INT          NOT NULL DEFAULT 0,
    CBEXIBIRUSUARIOEXTERNO      CHAR(1)      NOT NULL DEFAULT 'N',
    PRIMARY KEY (CBCOD)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Beneficiaries a proposal enrols in a benefit club (DispatcherBeneficiariosClube); BCUSUCAD user code.
CREATE TABLE IF NOT EXISTS BENEFICIARIOS_CLUBE (
    BCCOD                   INT          NOT NULL AUTO_INCREMENT,
    BCCODCLUBEBENEFICIOS    INT          NOT NULL,
    BCNRPROP                INT          NOT NULL DEFAULT 0,
    BCCODCLI                INT          NOT NULL DEFAULT 0,
    BCNOME                  VARCHAR(200) NOT NULL DEFAULT '',
    BCCPF                   VARCHAR(20)  NOT NULL,
    BCDTNASC                DATETIME     NOT NULL,
    BCUSUCAD                INT          NOT NULL DEFAULT 0,
    BCDTCAD                 DATETIME     NOT NULL,
    BCDDD                   VARCHAR(4)   NULL,
    BCFONE                  VARCHAR(20)  NULL,
    PRIMARY KEY (BCCOD),
    KEY IX_BENEFICIARIOS_CLUBE_CPF (BCCPF),
    KEY IX_BENEFICIARIOS_CLUBE_PROP (BCNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Back office: club beneficiaries integrated from a proposal (ClubeBeneficiosPropostas), one row per beneficiary.
CREATE TABLE IF NOT EXISTS BACK_CLUBE_BENEFICIOS_PROPOSTA (
    BPNRPROP        INT          NOT NULL,
    BPCODBENEF      INT          NOT NULL,
    BPCODCLUBE      INT          NOT NULL,
    BPNOME          VARCHAR(200) NOT NULL DEFAULT '',
    BPCPF           VARCHAR(20)  NOT NULL,
    BPDTNASC        DATETIME     NOT NULL,
    BPVALOR         DOUBLE       NOT NULL DEFAULT 0,
    BPUSUINT        INT          NOT NULL DEFAULT 0,
    BPDTINT         DATETIME     NOT NULL,
    PRIMARY KEY (BPNRPROP, BPCODBENEF)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- IXTEREN.Consig proposals, continued. Users (code -> login/name) and banks (code -> name) that the proposal
-- queries show beside the codes they store (USLOGIN, USNOMEUSU, BCNOMEBANCO); no library method writes them.
CREATE TABLE IF NOT EXISTS USUARIO (
    USCODUSU        INT          NOT NULL,
    USLOGIN         VARCHAR(100) NOT NULL,
    USNOMEUSU       VARCHAR(200) NOT NULL DEFAULT '',
    PRIMARY KEY (USCODUSU),
    KEY IX_USUARIO_LOGIN (USLOGIN)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS BANCO (
    BCCODBANCO      INT          NOT NULL,
    BCNOMEBANCO     VARCHAR(200) NOT NULL DEFAULT '',
    PRIMARY KEY (BCCODBANCO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Settlement date of a back-office operation (2079-06-06 = not settled); read with the proposals of a CPF.
ALTER TABLE BACK_OPERACAO ADD COLUMN IF NOT EXISTS OPDTLIQ DATETIME NOT NULL DEFAULT '2079-06-06';

-- Disbursement options of a proposal (BoDesembolso; db/procedures/DispatcherDesembolso.sql): one row per proposal, base date and release date (days only).
CREATE TABLE IF NOT EXISTS DESEMBOLSO (
    DDNRPROP        INT           NOT NULL,
    DDDTBASE        DATE          NOT NULL,
    DDDTLIB         DATE          NOT NULL,
    DDVLREMPRESTIMO DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDVLRTAC        DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDVLRIOF        DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDVLRLIB        DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDVLRCETAM      DOUBLE        NOT NULL DEFAULT 0,
    DDVLRCETAA      DOUBLE        NOT NULL DEFAULT 0,
    DDVLRCLUBE      DECIMAL(15,2) NOT NULL DEFAULT 0,
    DDKEY           VARCHAR(200)  NULL,
    DDPRIMVCTO      DATETIME      NULL,
    DDULTVCTO       DATETIME      NULL,
    PRIMARY KEY (DDNRPROP, DDDTBASE, DDDTLIB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Mandatory-document checklists (BoDocumentosObrigatorios; db/procedures/DispatcherDocumentosObrigatorios.sql),
-- linked from PRODUTO.PRIDDOCOBRIG. Items: DITIPODOC ConverterTipoDocumentoInt, DIOBRIGATORIO 'S'/'N', DISITESTEIRA
-- the proposal situation code ('AND', 'APR', ...) the item is required in. *_HIST keep earlier versions, numbered
-- DHNRSEQ per checklist.
CREATE TABLE IF NOT EXISTS DOCUMENTOS_OBRIGATORIOS (
    DOID            INT          NOT NULL AUTO_INCREMENT,
    DONOME          VARCHAR(200) NOT NULL,
    DOUSUCAD        INT          NOT NULL DEFAULT 0,
    DODTCAD         DATETIME     NOT NULL,
    PRIMARY KEY (DOID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS DOCUMENTOS_OBRIGATORIOS_DETALHES (
    DIID            INT          NOT NULL,
    DITIPODOC       INT          NOT NULL,
    DIOBRIGATORIO   CHAR(1)      NOT NULL DEFAULT 'N',
    DISITESTEIRA    VARCHAR(3)   NOT NULL DEFAULT '',
    PRIMARY KEY (DIID, DITIPODOC, DISITESTEIRA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS DOCUMENTOS_OBRIGATORIOS_HIST (
    DHID            INT          NOT NULL,
    DHNRSEQ         INT          NOT NULL,
    DHNOME          VARCHAR(200) NOT NULL,
    DHUSUCAD        INT          NOT NULL DEFAULT 0,
    DHDTCAD         DATETIME     NOT NULL,
    DHUSUALT        INT          NOT NULL DEFAULT 0,
    DHDTALT         DATETIME     NOT NULL,
    PRIMARY KEY (DHID, DHNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS DOCUMENTOS_OBRIGATORIOS_DETALHES_HIST (
    DHID            INT          NOT NULL,
    DHNRSEQ         INT          NOT NULL,
    DHTIPODOC       INT          NOT NULL,
    DHOBRIGATORIO   CHAR(1)      NOT NULL DEFAULT 'N',
    DHSITESTEIRA    VARCHAR(3)   NOT NULL DEFAULT '',
    PRIMARY KEY (DHID, DHNRSEQ, DHTIPODOC, DHSITESTEIRA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Batch-file capture progress, one row per file line (BoControleCapturaLote;
-- db/procedures/DispatcherControleCapturaLote.sql): phase number/status/name plus the client data read from the line.
CREATE TABLE IF NOT EXISTS CONTROLE_CAPTURA_LOTE (
    CLID            INT           NOT NULL AUTO_INCREMENT,
    CLIDARQUIVO     INT           NOT NULL,
    CLNRLINHA       INT           NOT NULL,
    CLNRFASE        INT           NOT NULL DEFAULT 0,
    CLSTATUSFASE    VARCHAR(50)   NULL,
    CLNOMEFASE      VARCHAR(100)  NULL,
    CLNOMECLIENTE   VARCHAR(200)  NULL,
    CLNOMEMAE       VARCHAR(200)  NULL,
    CLCPF           VARCHAR(20)   NULL,
    CLDTNASC        DATETIME      NULL,
    CLCIDNATAL      VARCHAR(100)  NULL,
    CLUFNASC        VARCHAR(2)    NULL,
    CLENDCEP        VARCHAR(10)   NULL,
    CLENDLOG        VARCHAR(200)  NULL,
    CLENDNUM        VARCHAR(20)   NULL,
    CLENDCMP        VARCHAR(100)  NULL,
    CLENDBAI        VARCHAR(100)  NULL,
    CLENDCID        VARCHAR(100)  NULL,
    CLENDUF         VARCHAR(2)    NULL,
    CLRG            VARCHAR(30)   NULL,
    CLRGDTEMISS     DATETIME      NULL,
    CLRGORGEXP      VARCHAR(20)   NULL,
    CLRGUF          VARCHAR(2)    NULL,
    CLMATRICULA     VARCHAR(30)   NULL,
    CLDTINIBENEF    DATETIME      NULL,
    CLTPCONTA       VARCHAR(10)   NULL,
    CLNRBANCO       VARCHAR(10)   NULL,
    CLNRAGE         VARCHAR(10)   NULL,
    CLNRCONTA       VARCHAR(20)   NULL,
    CLDVCONTA       VARCHAR(2)    NULL,
    CLCELULARDDD    VARCHAR(3)    NULL,
    CLCELULARNUM    VARCHAR(15)   NULL,
    CLEMAIL         VARCHAR(200)  NULL,
    CLCHAVECNSBENE  VARCHAR(100)  NULL,
    CLVLRMARGEM     DECIMAL(15,2) NOT NULL DEFAULT 0,
    CLCHAVECNSMRGM  VARCHAR(100)  NULL,
    CLIDCNSMARGEM   INT           NOT NULL DEFAULT 0,
    CLNRPROP        INT           NOT NULL DEFAULT 0,
    CLUSUCAP        VARCHAR(100)  NULL,
    CLSEXO          VARCHAR(1)    NULL,
    CLRENDA         DECIMAL(15,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (CLID),
    UNIQUE KEY UK_CONTROLE_CAPTURA_LOTE (CLIDARQUIVO, CLNRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Partner margin / FGTS balance queries (IXTEREN.Consig.DAL.DispatcherQiTech): one row per query key; the partner's
-- asynchronous answer (webhook / callback) is stored in QIRESPONSE. QISTATUS is a StatusConsultaMargemQiTech code.
CREATE TABLE IF NOT EXISTS QI_CONSULTA_MARGEM (
    QIID             INT           NOT NULL AUTO_INCREMENT,
    QILOGIN          VARCHAR(100)  NOT NULL DEFAULT '',
    QIDTREQ          DATETIME      NOT NULL,
    QICPF            VARCHAR(14)   NOT NULL,
    QIORIGEM         VARCHAR(30)   NOT NULL,
    QIBLCKEY         VARCHAR(100)  NULL,
    QICODPROM        INT           NULL,
    QIIDERRO         INT           NULL,
    QISTATUS         CHAR(1)       NOT NULL DEFAULT 'A',
    QIRESPONSE       LONGTEXT      NULL,
    QIDTRESPONSE     DATETIME      NULL,
    QINRPROP         INT           NULL,
    PRIMARY KEY (QIID),
    KEY IX_QI_CONSULTA_MARGEM_KEY (QIBLCKEY),
    KEY IX_QI_CONSULTA_MARGEM_CPF (QICPF, QIORIGEM)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Margin queries a login made per day and employer layout (EMPREGADOR.EMLAYOUT), the consumption side of the daily
-- margin-query quota (IXTEREN_CONSIG_COTA_MARGEM_*); a proposal created from a query gives that query back
-- (IXTEREN_CONSIG_COTA_MARGEM_CREDITAR_V1).
CREATE TABLE IF NOT EXISTS COTA_MARGEM_CONSUMO (
    LOGIN           VARCHAR(100) NOT NULL,
    LAYOUT          VARCHAR(50)  NOT NULL,
    DATA            DATE         NOT NULL,
    QUANTIDADE      INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (LOGIN, LAYOUT, DATA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- API call log of a proposal (DispatcherLogAPI.IncluirLogAPI; the method is always 0).
CREATE TABLE IF NOT EXISTS LOGAPI (
    LAID            INT           NOT NULL AUTO_INCREMENT,
    LANRPROP        INT           NOT NULL,
    LAMETODO        INT           NOT NULL DEFAULT 0,
    LALOGIN         VARCHAR(100)  NULL,
    LADATA          DATETIME      NOT NULL,
    LAXML           LONGTEXT      NULL,
    PRIMARY KEY (LAID),
    KEY IX_LOGAPI_PROP (LANRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Retention proposals (DispatcherRetencao; db/procedures/DispatcherRetencao.sql): the proposal a bank (IF interessada)
-- asks to keep (RTNRPROPORIG the original proposal, RTNROPER its contract), its original operation (one row per
-- proposal), pipeline steps (ERNRSEQ 1, 2, ...; the highest is the current one; ERSITPROP
-- ConverterTipoSituacaoPropostaRetencao 'PEN','APR','REP','EXP','ATD'), notes (RBVISUOBS 1 internal) and documents
-- (RDTIPODOC ConverterTipoDocumentoInt; RDEXCLUIDO 'S' once removed, keeping who and when). The customer is in
-- CLIENTE_RETENCAO. User columns hold user codes (USUARIO.USCODUSU).
CREATE TABLE IF NOT EXISTS PROPOSTA_RETENCAO (
    RTNRPROPRT      INT           NOT NULL AUTO_INCREMENT,
    RTIDBPO         VARCHAR(100)  NULL,
    RTNUCTC         VARCHAR(50)   NULL,
    RTNROPER        VARCHAR(50)   NULL,
    RTCNPJIF        VARCHAR(20)   NULL,
    RTCODIF         VARCHAR(10)   NULL,
    RTNOMEIF        VARCHAR(200)  NULL,
    RTCODPROM       INT           NOT NULL DEFAULT 0,
    RTCODLOJA       INT           NOT NULL DEFAULT 0,
    RTCODPROMEXT    VARCHAR(50)   NULL,
    RTCNPJPROM      VARCHAR(20)   NULL,
    RTTXNOM         DOUBLE        NOT NULL DEFAULT 0,
    RTTXEFE         DOUBLE        NOT NULL DEFAULT 0,
    RTTXCET         DOUBLE        NOT NULL DEFAULT 0,
    RTQTDPARC       INT           NOT NULL DEFAULT 0,
    RTVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    RTVLROPER       DECIMAL(15,2) NOT NULL DEFAULT 0,
    RTDTSOLIC       DATETIME      NOT NULL,
    RTDTLIMITE      DATETIME      NOT NULL,
    RTNRPROPORIG    INT           NOT NULL DEFAULT 0,
    RTUSUCAD        INT           NOT NULL DEFAULT 0,
    RTDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (RTNRPROPRT),
    KEY IX_PROPOSTA_RETENCAO_ORIG (RTNRPROPORIG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_RETENCAO_OPERACAO (
    RONRPROPRT      INT           NOT NULL,
    RONROPER        VARCHAR(50)   NULL,
    ROSLDOPER       DECIMAL(15,2) NOT NULL DEFAULT 0,
    RODTSALDO       DATETIME      NOT NULL,
    RODTBASE        DATETIME      NOT NULL,
    RODT1VCTOAB     DATETIME      NOT NULL,
    RODTULTVCTO     DATETIME      NOT NULL,
    ROVLRPARC       DECIMAL(15,2) NOT NULL DEFAULT 0,
    ROVLRIOF        DECIMAL(15,2) NOT NULL DEFAULT 0,
    ROTXEFEAM       DOUBLE        NOT NULL DEFAULT 0,
    ROTXEFEAA       DOUBLE        NOT NULL DEFAULT 0,
    ROTXCETAM       DOUBLE        NOT NULL DEFAULT 0,
    ROTXCETAA       DOUBLE        NOT NULL DEFAULT 0,
    ROQTDPARC       INT           NOT NULL DEFAULT 0,
    ROQTDPARCAB     INT           NOT NULL DEFAULT 0,
    ROQTDPARCVCD    INT           NOT NULL DEFAULT 0,
    ROQTDPARCAVN    INT           NOT NULL DEFAULT 0,
    ROCODPROM       INT           NOT NULL DEFAULT 0,
    ROCODPROMEXT    VARCHAR(50)   NULL,
    ROCODEMPR       INT           NOT NULL DEFAULT 0,
    ROCODEMPREXT    VARCHAR(50)   NULL,
    ROCODORGAO      INT           NOT NULL DEFAULT 0,
    ROCODORGAOEXT   VARCHAR(50)   NULL,
    ROOBS           TEXT          NULL,
    PRIMARY KEY (RONRPROPRT)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_RETENCAO_ESTEIRA (
    ERNRPROPRT      INT           NOT NULL,
    ERNRSEQ         INT           NOT NULL,
    ERNRPROPORIG    INT           NOT NULL DEFAULT 0,
    ERSITPROP       VARCHAR(3)    NOT NULL,
    ERCODMOTI       INT           NOT NULL DEFAULT 0,
    ERUSUCAD        INT           NOT NULL DEFAULT 0,
    ERNRATIV        INT           NOT NULL DEFAULT 0,
    ERDTSOLIC       DATETIME      NULL,
    ERDTLIMITE      DATETIME      NULL,
    ERDTSIT         DATETIME      NOT NULL,
    PRIMARY KEY (ERNRPROPRT, ERNRSEQ),
    KEY IX_PROPOSTA_RETENCAO_ESTEIRA_ORIG (ERNRPROPORIG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_RETENCAO_OBSERVACAO (
    RBNRPROPRT      INT           NOT NULL,
    RBNRSEQ         INT           NOT NULL,
    RBOBS           TEXT          NOT NULL,
    RBUSUCAD        INT           NOT NULL DEFAULT 0,
    RBVISUOBS       INT           NOT NULL DEFAULT 0,
    RBDTCAD         DATETIME      NOT NULL,
    PRIMARY KEY (RBNRPROPRT, RBNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS PROPOSTA_RETENCAO_DOCUMENTOS (
    RDIDARQ         INT           NOT NULL AUTO_INCREMENT,
    RDNRPROPRT      INT           NOT NULL,
    RDNOMEARQ       VARCHAR(300)  NOT NULL,
    RDTIPODOC       INT           NOT NULL DEFAULT 0,
    RDEXTENSAO      VARCHAR(10)   NOT NULL DEFAULT '',
    RDTAMANHO       INT           NOT NULL DEFAULT 0,
    RDEXCLUIDO      CHAR(1)       NOT NULL DEFAULT 'N',
    RDUSUCAD        INT           NOT NULL DEFAULT 0,
    RDDTCAD         DATETIME      NOT NULL,
    RDUSUALT        INT           NULL,
    RDDTALT         DATETIME      NULL,
    PRIMARY KEY (RDIDARQ),
    KEY IX_PROPOSTA_RETENCAO_DOCUMENTOS_PROP (RDNRPROPRT)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- External API traffic (DispatcherLogAPI): one request row per call (LAIDREQ; GerarIDRequest reserves an empty row that
-- the NLog target fills through IXTEREN_SP_LOGAPIEXT_REQUEST_ATUALIZAR_V2) and its responses; incoming webhooks
-- (LWDTRET = when it arrived; LWNRPROP 0 until the proposal is known).
CREATE TABLE IF NOT EXISTS LOGAPIEXT_REQUEST (
    LAIDREQ         INT           NOT NULL AUTO_INCREMENT,
    LANRPROP        INT           NOT NULL DEFAULT 0,
    LAENDPOINT      VARCHAR(500)  NULL,
    LAMETODO        VARCHAR(10)   NULL,
    LADTREQUEST     DATETIME      NULL,
    LAUSUMSGENVIADA VARCHAR(100)  NULL,
    LABODY          LONGTEXT      NULL,
    PRIMARY KEY (LAIDREQ),
    KEY IX_LOGAPIEXT_REQUEST_DATA (LADTREQUEST),
    KEY IX_LOGAPIEXT_REQUEST_PROP (LANRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS LOGAPIEXT_RESPONSE (
    LAIDRESP        INT           NOT NULL AUTO_INCREMENT,
    LAIDREQ         INT           NOT NULL,
    LADTRET         DATETIME      NOT NULL,
    LASTATUS        INT           NOT NULL DEFAULT 0,
    LABODY          LONGTEXT      NULL,
    PRIMARY KEY (LAIDRESP),
    KEY IX_LOGAPIEXT_RESPONSE_REQ (LAIDREQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS LOG_WEBHOOK (
    LWIDREQ         INT           NOT NULL AUTO_INCREMENT,
    LWNRPROP        INT           NOT NULL DEFAULT 0,
    LWENDPOINT      VARCHAR(500)  NULL,
    LWDTRET         DATETIME      NOT NULL,
    LWBODY          LONGTEXT      NULL,
    PRIMARY KEY (LWIDREQ),
    KEY IX_LOG_WEBHOOK_PROP (LWNRPROP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Legacy log-level rules kept in this database (the origin SincronizadorRegrasLogLegadas reads the old levels from;
-- the current rules live in bpoaceconsig.PARAMETROS_LOG). NIVEL 0..6.
CREATE TABLE IF NOT EXISTS PARAMETROS_LOG (
    API             VARCHAR(100)  NOT NULL,
    NIVEL           INT           NOT NULL,
    PRIMARY KEY (API)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Do-not-disturb (Não Perturbe) phone checks (DispatcherNaoPerturbe): one row per check.
CREATE TABLE IF NOT EXISTS LOG_NAO_PERTURBE (
    NPID            INT           NOT NULL AUTO_INCREMENT,
    NPTELEFONE      VARCHAR(20)   NULL,
    NPORIGEM        VARCHAR(50)   NULL,
    NPDDD           VARCHAR(4)    NULL,
    NPCPF           VARCHAR(14)   NULL,
    NPTIPO          VARCHAR(30)   NULL,
    NPLOGIN         VARCHAR(100)  NULL,
    NPCODPROM       INT           NOT NULL DEFAULT 0,
    NPDATA          DATETIME      NOT NULL,
    PRIMARY KEY (NPID),
    KEY IX_LOG_NAO_PERTURBE_PROM (NPCODPROM, NPDATA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Daily margin-query quota rules per user (USUARIO.USCODUSU) and employer layout (EMPREGADOR.EMLAYOUT), the rule side
-- of COTA_MARGEM_CONSUMO: while ATIVA = 1 the login may make FRANQUIA queries a day in that layout (each proposal
-- registered gives one back); PERCENTUAL is the minimum conversion percent configured with it.
CREATE TABLE IF NOT EXISTS COTA_MARGEM_REGRA (
    CODUSU          INT           NOT NULL,
    LAYOUT          VARCHAR(50)   NOT NULL,
    ATIVA           TINYINT(1)    NOT NULL DEFAULT 1,
    PERCENTUAL      DECIMAL(5,2)  NOT NULL,
    FRANQUIA        INT           NOT NULL DEFAULT 0,
    LOGINRESP       VARCHAR(100)  NOT NULL,
    DTALT           DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (CODUSU, LAYOUT)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Margin-processor query history (DispatcherGestoraMargem). GMGESTORA / GMTIPOSERVICO hold the enum descriptions
-- (ProcessadoraMargem, TipoServicoGestora); GMSTATUSMARGEM TipoStatusMargem DefaultValue ('P', 'S', 'L'); GMSTATUSREQ 1
-- when the request succeeded; GMIDERRO the API return code.
CREATE TABLE IF NOT EXISTS GESTORA_MARGEM (
    GMID            INT           NOT NULL AUTO_INCREMENT,
    GMDTREQ         DATETIME      NOT NULL,
    GMLOGIN         VARCHAR(100)  NULL,
    GMIP            VARCHAR(50)   NULL,
    GMSERVCPF       VARCHAR(14)   NOT NULL,
    GMSERVMATRI     VARCHAR(50)   NULL,
    GMGESTORA       VARCHAR(30)   NOT NULL,
    GMTIPOSERVICO   VARCHAR(30)   NOT NULL,
    GMMARGEM        DOUBLE        NOT NULL DEFAULT 0,
    GMTIPOMARGEM    VARCHAR(30)   NULL,
    GMCODPROM       INT           NOT NULL DEFAULT 0,
    GMCODEMPR       INT           NOT NULL DEFAULT 0,
    GMIDERRO        INT           NOT NULL DEFAULT 0,
    GMSTATUSREQ     TINYINT(1)    NOT NULL DEFAULT 0,
    GMSTATUSMARGEM  VARCHAR(1)    NULL,
    PRIMARY KEY (GMID),
    KEY IX_GESTORA_MARGEM_CPF (GMSERVCPF, GMSERVMATRI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- QiTech error map (DispatcherQiTech): the partner error codes a margin query can end with (EFERRO, e.g. "success",
-- "success_balance_lower_min"), their text, and whether / on which days (EFCACHE) and for how many minutes
-- (EFMINUTOS) such an outcome is reused. QI_CONSULTA_MARGEM.QIIDERRO points here.
CREATE TABLE IF NOT EXISTS QI_MAPA_ERROS (
    EFID            INT           NOT NULL AUTO_INCREMENT,
    EFERRO          VARCHAR(100)  NOT NULL,
    EFDESCRICAO     VARCHAR(500)  NOT NULL DEFAULT '',
    EFHABILITACACHE TINYINT(1)    NOT NULL DEFAULT 0,
    EFCACHE         VARCHAR(50)   NOT NULL DEFAULT '',
    EFMINUTOS       DOUBLE        NOT NULL DEFAULT 0,
    PRIMARY KEY (EFID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- QiTech rebate tables (DispatcherQiTech): header (QRSTATUS QiTechRebateStatus DefaultValue, 'A' active, 'D' disabled)
-- and its details (QDFEETYPE / QDAMOUNTTYPE / QDACCOUNT the DefaultValues of QiTechRebateFeeType / AmountType /
-- Destination). Deleted details keep their row, stamped with QDUSUEXC / QDDTEXC. TABFIN.TFIDREB and
-- DISTRIBUICAO_CESSAO_DETALHES.DDIDREB point to a rebate.
CREATE TABLE IF NOT EXISTS QI_REBATES (
    QRIDREB         INT           NOT NULL AUTO_INCREMENT,
    QRNOMEREB       VARCHAR(100)  NOT NULL,
    QRSTATUS        CHAR(1)       NOT NULL DEFAULT 'A',
    PRIMARY KEY (QRIDREB)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS QI_REBATES_DETALHES (
    QDIDREB         INT           NOT NULL,
    QDNRSEQ         INT           NOT NULL,
    QDFEETYPE       CHAR(1)       NOT NULL,
    QDAMOUNTTYPE    CHAR(1)       NOT NULL,
    QDAMOUNT        DOUBLE        NOT NULL DEFAULT 0,
    QDACCOUNT       CHAR(1)       NOT NULL,
    QDVLRPROPMIN    DECIMAL(15,2) NOT NULL DEFAULT 0,
    QDVLRPROPMAX    DECIMAL(15,2) NOT NULL DEFAULT 0,
    QDDESTNOME      VARCHAR(200)  NULL,
    QDDESTCNPJ      VARCHAR(20)   NULL,
    QDDESTBANCO     VARCHAR(10)   NULL,
    QDDESTAGENCIA   VARCHAR(10)   NULL,
    QDDESTCONTA     VARCHAR(20)   NULL,
    QDDESTDVCONTA   VARCHAR(5)    NULL,
    QDUSUEXC        VARCHAR(100)  NULL,
    QDDTEXC         DATETIME      NULL,
    PRIMARY KEY (QDIDREB, QDNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- QiTech credit analyses (DispatcherQiTech, IXTEREN_CONSIG_ANLCREQI_*): one row per analysis of a CPF / CNPJ
-- (ACTPFJ 'F' / 'J'); an analysis counts until ACDTVALIDCNS, and a new one closes the earlier ones of the document.
CREATE TABLE IF NOT EXISTS ANALISE_CREDITO_QITECH (
    ACID            INT           NOT NULL AUTO_INCREMENT,
    ACTPFJ          CHAR(1)       NOT NULL DEFAULT '',
    ACNRCPFCNPJ     VARCHAR(20)   NOT NULL,
    ACDTCONSULTA    DATETIME      NOT NULL,
    ACIDCONSULTA    VARCHAR(100)  NULL,
    ACDECISAO       VARCHAR(50)   NULL,
    ACMOTIVO        VARCHAR(500)  NULL,
    ACDTVALIDCNS    DATETIME      NULL,
    ACDTMOV         DATETIME      NULL,
    PRIMARY KEY (ACID),
    KEY IX_ANALISE_CREDITO_QITECH_DOC (ACNRCPFCNPJ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Solvera credit-condition answers kept per CPF + matrícula (DispatcherSolvera): SCRESPONSE is the serialized
-- AutocontratacaoEnvelopeResponse, reused until SCDTEXP.
CREATE TABLE IF NOT EXISTS SOLVERA_CONSULTA_DECIDE (
    SCID            INT           NOT NULL AUTO_INCREMENT,
    SCDTREQ         DATETIME      NOT NULL,
    SCCPF           VARCHAR(14)   NOT NULL,
    SCMATRICULA     VARCHAR(50)   NOT NULL,
    SCDTEXP         DATETIME      NOT NULL,
    SCCODPROM       INT           NULL,
    SCRESPONSE      LONGTEXT      NULL,
    PRIMARY KEY (SCID),
    KEY IX_SOLVERA_CONSULTA_DECIDE (SCCPF, SCMATRICULA),
    KEY IX_SOLVERA_CONSULTA_DECIDE_DATA (SCDTREQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
