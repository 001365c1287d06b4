-- IXTEREN.Consig.DAL.DispatcherCliente (database bpoconsig); tables CLIENTE, CLIENTE_ENDERECO, CLIENTE_TELEFONE,
-- CLIENTE_HISTORICO, CLIENTE_VALIDACAO, PROFISSAO in db/schema.sql. Parameters in the order of the DAL's arrays.
-- The customer look-ups return every CLIENTE column (the row reader reads them by name).
DELIMITER //

-- ============================================================================ look-ups

-- BoCliente.ObterListaClientes_Login: the customers the login registered.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LISTACLIENTES_LOGIN_V6(IN pLogin VARCHAR(100))
BEGIN
    SELECT *
      FROM CLIENTE
     WHERE CLUSUCAD = pLogin
     ORDER BY CLNOMECLI, CLCODCLI;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTECONSULTA_CPF_V6(IN pCPF VARCHAR(20))
BEGIN
    SELECT *
      FROM CLIENTE
     WHERE CLCPF = pCPF
     ORDER BY CLCODCLI DESC;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTECONSULTA_BENEFICIO_V6(IN pNumeroBeneficio VARCHAR(30))
BEGIN
    SELECT *
      FROM CLIENTE
     WHERE CLNRBENEF = pNumeroBeneficio
     ORDER BY CLCODCLI DESC;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTECONSULTA_CODIGO_V6(IN pCodigoCliente INT)
BEGIN
    SELECT *
      FROM CLIENTE
     WHERE CLCODCLI = pCodigoCliente;
END //

-- The customer of a proposal (PROPOSTA.PRCODCLI).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTECONSULTA_PROPOSTA_V6(IN pNumeroProposta INT)
BEGIN
    SELECT c.*
      FROM PROPOSTA p
      JOIN CLIENTE c ON c.CLCODCLI = p.PRCODCLI
     WHERE p.PRNRPROP = pNumeroProposta;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ENDERECOCONSULTA_CODIGO(IN pCodigoCliente INT)
BEGIN
    SELECT CECODCLI, CETPEND, CECEP, CEEND, CENREND, CECMPLTO, CEBAIRRO, CECIDADE, CEUF, CELATITUDE, CELONGITUDE
      FROM CLIENTE_ENDERECO
     WHERE CECODCLI = pCodigoCliente
     ORDER BY CETPEND;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_TELEFONECONSULTA_CODIGO(IN pCodigoCliente INT)
BEGIN
    SELECT CTCODCLI, CTTPTEL, CTDDD, CTFONE, CTOPERADORA, CTNAOPERTURBE
      FROM CLIENTE_TELEFONE
     WHERE CTCODCLI = pCodigoCliente
     ORDER BY CTTPTEL;
END //

-- BoCliente.ConsultarProfissao: by code (DispatcherProfissoes passes code 0 and an external id instead).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROFISSAO_CONSULTAR_V2(IN pCodigoProfissao INT, IN pIdExterno VARCHAR(100))
BEGIN
    SELECT PFCODPROF, PFCODCLASSE, PFCODIGO, PFDESCRICAO, PFIDEXT
      FROM PROFISSAO
     WHERE PFCODPROF = pCodigoProfissao OR PFIDEXT = pIdExterno;
END //

-- BoCliente.ConsultarQtdePropostasAtivasCelular: proposals of customers holding the mobile (number alone or DDD
-- followed by number) whose current pipeline step (highest PROPOSTA_ESTEIRA.PENRSEQ) is not closed: rejected
-- (REP), cancelled (CAN), integrated (INT) or released (LIB). A proposal with no step yet counts as open.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_PROPOSTAS_ATIVAS_CELULAR_CONSULTAR_V2(IN pCelular VARCHAR(20))
BEGIN
    SELECT COUNT(DISTINCT p.PRNRPROP) AS QTDE_PROPOSTAS
      FROM CLIENTE_TELEFONE t
      JOIN PROPOSTA p ON p.PRCODCLI = t.CTCODCLI
      LEFT JOIN PROPOSTA_ESTEIRA e ON e.PENRPROP = p.PRNRPROP
                                  AND e.PENRSEQ = (SELECT MAX(x.PENRSEQ) FROM PROPOSTA_ESTEIRA x WHERE x.PENRPROP = p.PRNRPROP)
     WHERE t.CTTPTEL = 3
       AND (t.CTFONE = pCelular OR CONCAT(t.CTDDD, t.CTFONE) = pCelular)
       AND (e.PESITPROP IS NULL OR e.PESITPROP NOT IN ('REP', 'CAN', 'INT', 'LIB'));
END //

-- BoCliente.PermiteAlterarCliente: 1 when the mobile (type 3) is already held by a customer with another CPF.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_PERMITE_ALTERACAO(IN pCPF VARCHAR(20), IN pDDD VARCHAR(4), IN pCelular VARCHAR(20), IN pEmail VARCHAR(200))
BEGIN
    SELECT EXISTS (SELECT 1
                     FROM CLIENTE_TELEFONE t
                     JOIN CLIENTE c ON c.CLCODCLI = t.CTCODCLI
                    WHERE t.CTTPTEL = 3 AND t.CTDDD = pDDD AND t.CTFONE = pCelular AND c.CLCPF <> pCPF) AS EXCEDE_LIMITE;
END //

-- ============================================================================ full record

-- BoCliente.IncluirCliente: pSexo arrives as the TiposConsig.Sexo number (0 N, 1 M, 2 F) and is kept as its letter,
-- which is what the readers convert back. Returns the new code in pCodigoCliente.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_INCLUIR_V9(
    IN pNome VARCHAR(200), IN pTipoPessoa CHAR(1), IN pCPF VARCHAR(20), IN pDataNascimento DATETIME,
    IN pRG VARCHAR(30), IN pDataEmissao DATETIME, IN pLocalEmissao VARCHAR(30), IN pUFEmissao VARCHAR(2),
    IN pCidadeNatal VARCHAR(100), IN pUFNatal VARCHAR(2), IN pSexo INT, IN pEstadoCivil INT, IN pTipoResidencia INT,
    IN pTempoResidencia VARCHAR(10), IN pNomePai VARCHAR(200), IN pNomeMae VARCHAR(200), IN pCNH CHAR(1),
    IN pNaturezaOcupacao INT, IN pEmpresa VARCHAR(200), IN pDataAdmissao DATETIME, IN pCodigoProfissao INT,
    IN pCargo VARCHAR(100), IN pCNPJEmpresa VARCHAR(20), IN pRenda DOUBLE, IN pOutrasRendas DOUBLE,
    IN pNumeroBeneficio VARCHAR(30), IN pEspecieBeneficio VARCHAR(10), IN pMatriculaInstituidor VARCHAR(30),
    IN pNomeRef1 VARCHAR(200), IN pDDDRef1 VARCHAR(4), IN pFoneRef1 VARCHAR(20),
    IN pNomeRef2 VARCHAR(200), IN pDDDRef2 VARCHAR(4), IN pFoneRef2 VARCHAR(20),
    IN pTipoConta INT, IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20), IN pContaDV VARCHAR(2),
    IN pTipoContaDigital INT, IN pBancoDigital VARCHAR(10), IN pAgenciaDigital VARCHAR(10), IN pContaDigital VARCHAR(20),
    IN pContaDVDigital VARCHAR(2), IN pNomeConjuge VARCHAR(200), IN pCPFConjuge VARCHAR(20), IN pRGConjuge VARCHAR(30),
    IN pDataNascimentoConjuge DATETIME, IN pRendaConjuge DOUBLE, IN pEmail VARCHAR(200), IN pRamoAtividade VARCHAR(100),
    IN pTipoInstalacao INT, IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50),
    IN pMesAnoContraCheque VARCHAR(10), IN pCapitalSocial DOUBLE, IN pUsuario VARCHAR(100), IN pDataHora DATETIME,
    IN pTipoChavePix VARCHAR(20), IN pChavePix VARCHAR(100), OUT pCodigoCliente INT)
BEGIN
    INSERT INTO CLIENTE (CLNOMECLI, CLTPFJ, CLCPF, CLDTNASC, CLRG, CLDTEMISS, CLRGLOCEMI, CLRGUFEMI, CLNATUCID, CLNATUUF,
                         CLSEXO, CLESTCIV, CLTPRESID, CLTEMPRESID, CLNOMEPAI, CLNOMEMAE, CLCNH, CLNATOCUP, CLEMPRESA,
                         CLDTADMIS, CLCODPROF, CLCARGO, CLCNPJEMP, CLRENDA, CLRENDAOUT, CLNRBENEF, CLESPBENEF, CLMATRINST,
                         CLREF1, CLDDDREF1, CLFONEREF1, CLREF2, CLDDDREF2, CLFONEREF2,
                         CLTPCONTA, CLBCONR, CLAGNR, CLCONTA, CLCONTADV, CLDTPCONTA, CLDBCONR, CLDAGNR, CLDCONTA, CLDCONTADV,
                         CLCONJNOME, CLCONJCPF, CLCONJRG, CLCONJDTNASC, CLCONJRENDA, CLEMAIL, CLRAMOATIV, CLTIPOINST,
                         CLIDENTMARG, CLIDENTMARG2, CLIDENTMARG3, CLIDENTMARG4, CLCODAVERB, CLMESANOCC, CLEMPRCAPSOC,
                         CLUSUCAD, CLDTCAD, CLUSUALT, CLDTALT, CLTIPOCHAVEPIX, CLCHAVEPIX)
    VALUES (pNome, pTipoPessoa, pCPF, pDataNascimento, pRG, pDataEmissao, pLocalEmissao, pUFEmissao, pCidadeNatal, pUFNatal,
            ELT(pSexo + 1, 'N', 'M', 'F'), pEstadoCivil, pTipoResidencia, pTempoResidencia, pNomePai, pNomeMae, pCNH,
            pNaturezaOcupacao, pEmpresa, pDataAdmissao, pCodigoProfissao, pCargo, pCNPJEmpresa, pRenda, pOutrasRendas,
            pNumeroBeneficio, pEspecieBeneficio, pMatriculaInstituidor,
            pNomeRef1, pDDDRef1, pFoneRef1, pNomeRef2, pDDDRef2, pFoneRef2,
            pTipoConta, pBanco, pAgencia, pConta, pContaDV, pTipoContaDigital, pBancoDigital, pAgenciaDigital, pContaDigital,
            pContaDVDigital, pNomeConjuge, pCPFConjuge, pRGConjuge, pDataNascimentoConjuge, pRendaConjuge, pEmail,
            pRamoAtividade, pTipoInstalacao, pIdentificadorMargem, pIdentificadorMargem2, pIdentificadorMargem3,
            pIdentificadorMargem4, pCodigoAverbacao, pMesAnoContraCheque, pCapitalSocial,
            pUsuario, pDataHora, pUsuario, pDataHora, pTipoChavePix, pChavePix);
    SET pCodigoCliente = LAST_INSERT_ID();
END //

-- BoCliente.AlterarCliente / AtualizarDadosCliente: CPF, person type, external ids and the registration stamp stay.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ALTERAR_V9(
    IN pCodigoCliente INT, IN pNome VARCHAR(200), IN pDataNascimento DATETIME,
    IN pRG VARCHAR(30), IN pDataEmissao DATETIME, IN pLocalEmissao VARCHAR(30), IN pUFEmissao VARCHAR(2),
    IN pCidadeNatal VARCHAR(100), IN pUFNatal VARCHAR(2), IN pSexo INT, IN pEstadoCivil INT, IN pTipoResidencia INT,
    IN pTempoResidencia VARCHAR(10), IN pNomePai VARCHAR(200), IN pNomeMae VARCHAR(200), IN pCNH CHAR(1),
    IN pNaturezaOcupacao INT, IN pEmpresa VARCHAR(200), IN pDataAdmissao DATETIME, IN pCodigoProfissao INT,
    IN pCargo VARCHAR(100), IN pCNPJEmpresa VARCHAR(20), IN pRenda DOUBLE, IN pOutrasRendas DOUBLE,
    IN pNumeroBeneficio VARCHAR(30), IN pEspecieBeneficio VARCHAR(10), IN pMatriculaInstituidor VARCHAR(30),
    IN pNomeRef1 VARCHAR(200), IN pDDDRef1 VARCHAR(4), IN pFoneRef1 VARCHAR(20),
    IN pNomeRef2 VARCHAR(200), IN pDDDRef2 VARCHAR(4), IN pFoneRef2 VARCHAR(20),
    IN pTipoConta INT, IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20), IN pContaDV VARCHAR(2),
    IN pTipoContaDigital INT, IN pBancoDigital VARCHAR(10), IN pAgenciaDigital VARCHAR(10), IN pContaDigital VARCHAR(20),
    IN pContaDVDigital VARCHAR(2), IN pNomeConjuge VARCHAR(200), IN pCPFConjuge VARCHAR(20), IN pRGConjuge VARCHAR(30),
    IN pDataNascimentoConjuge DATETIME, IN pRendaConjuge DOUBLE, IN pEmail VARCHAR(200), IN pRamoAtividade VARCHAR(100),
    IN pTipoInstalacao INT, IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50),
    IN pMesAnoContraCheque VARCHAR(10), IN pCapitalSocial DOUBLE, IN pUsuario VARCHAR(100), IN pDataHora DATETIME,
    IN pTipoChavePix VARCHAR(20), IN pChavePix VARCHAR(100))
BEGIN
    UPDATE CLIENTE
       SET CLNOMECLI = pNome, CLDTNASC = pDataNascimento, CLRG = pRG, CLDTEMISS = pDataEmissao, CLRGLOCEMI = pLocalEmissao,
           CLRGUFEMI = pUFEmissao, CLNATUCID = pCidadeNatal, CLNATUUF = pUFNatal, CLSEXO = ELT(pSexo + 1, 'N', 'M', 'F'),
           CLESTCIV = pEstadoCivil, CLTPRESID = pTipoResidencia, CLTEMPRESID = pTempoResidencia, CLNOMEPAI = pNomePai,
           CLNOMEMAE = pNomeMae, CLCNH = pCNH, CLNATOCUP = pNaturezaOcupacao, CLEMPRESA = pEmpresa,
           CLDTADMIS = pDataAdmissao, CLCODPROF = pCodigoProfissao, CLCARGO = pCargo, CLCNPJEMP = pCNPJEmpresa,
           CLRENDA = pRenda, CLRENDAOUT = pOutrasRendas, CLNRBENEF = pNumeroBeneficio, CLESPBENEF = pEspecieBeneficio,
           CLMATRINST = pMatriculaInstituidor, CLREF1 = pNomeRef1, CLDDDREF1 = pDDDRef1, CLFONEREF1 = pFoneRef1,
           CLREF2 = pNomeRef2, CLDDDREF2 = pDDDRef2, CLFONEREF2 = pFoneRef2, CLTPCONTA = pTipoConta, CLBCONR = pBanco,
           CLAGNR = pAgencia, CLCONTA = pConta, CLCONTADV = pContaDV, CLDTPCONTA = pTipoContaDigital,
           CLDBCONR = pBancoDigital, CLDAGNR = pAgenciaDigital, CLDCONTA = pContaDigital, CLDCONTADV = pContaDVDigital,
           CLCONJNOME = pNomeConjuge, CLCONJCPF = pCPFConjuge, CLCONJRG = pRGConjuge,
           CLCONJDTNASC = pDataNascimentoConjuge, CLCONJRENDA = pRendaConjuge, CLEMAIL = pEmail,
           CLRAMOATIV = pRamoAtividade, CLTIPOINST = pTipoInstalacao, CLIDENTMARG = pIdentificadorMargem,
           CLIDENTMARG2 = pIdentificadorMargem2, CLIDENTMARG3 = pIdentificadorMargem3,
           CLIDENTMARG4 = pIdentificadorMargem4, CLCODAVERB = pCodigoAverbacao, CLMESANOCC = pMesAnoContraCheque,
           CLEMPRCAPSOC = pCapitalSocial, CLUSUALT = pUsuario, CLDTALT = pDataHora,
           CLTIPOCHAVEPIX = pTipoChavePix, CLCHAVEPIX = pChavePix
     WHERE CLCODCLI = pCodigoCliente;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ENDERECOINCLUIR(
    IN pCodigoCliente INT, IN pTipoEndereco INT, IN pCEP VARCHAR(10), IN pLogradouro VARCHAR(200), IN pNumero VARCHAR(20),
    IN pComplemento VARCHAR(100), IN pBairro VARCHAR(100), IN pCidade VARCHAR(100), IN pUF VARCHAR(2),
    IN pLatitude VARCHAR(30), IN pLongitude VARCHAR(30))
BEGIN
    INSERT INTO CLIENTE_ENDERECO (CECODCLI, CETPEND, CECEP, CEEND, CENREND, CECMPLTO, CEBAIRRO, CECIDADE, CEUF, CELATITUDE, CELONGITUDE)
    VALUES (pCodigoCliente, pTipoEndereco, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF, pLatitude, pLongitude);
END //

-- Address type 0 removes every address of the customer.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ENDERECOEXCLUIR_V2(IN pCodigoCliente INT, IN pTipoEndereco INT)
BEGIN
    DELETE FROM CLIENTE_ENDERECO
     WHERE CECODCLI = pCodigoCliente AND (pTipoEndereco = 0 OR CETPEND = pTipoEndereco);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_TELEFONEINCLUIR(
    IN pCodigoCliente INT, IN pTipoTelefone INT, IN pDDD VARCHAR(4), IN pTelefone VARCHAR(20), IN pOperadora INT,
    IN pNaoPerturbe CHAR(1))
BEGIN
    INSERT INTO CLIENTE_TELEFONE (CTCODCLI, CTTPTEL, CTDDD, CTFONE, CTOPERADORA, CTNAOPERTURBE)
    VALUES (pCodigoCliente, pTipoTelefone, pDDD, pTelefone, pOperadora, pNaoPerturbe);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_TELEFONEEXCLUIR(IN pCodigoCliente INT)
BEGIN
    DELETE FROM CLIENTE_TELEFONE WHERE CTCODCLI = pCodigoCliente;
END //

-- BoCliente.CopiarCadastroCliente: a new customer from an existing one under the benefit, margin and payslip data
-- given (external ids are the source's own and are not copied), with its addresses and phones. pNovoCodigo = 0 when
-- the source does not exist.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_COPIAR_V9(
    IN pCodigoCliente INT, IN pNome VARCHAR(200), IN pNumeroBeneficio VARCHAR(30), IN pDataNascimento DATETIME,
    IN pMesAnoContraCheque VARCHAR(10), IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50),
    IN pMatriculaInstituidor VARCHAR(30), IN pUsuario VARCHAR(100), IN pDataHora DATETIME, OUT pNovoCodigo INT)
BEGIN
    SET pNovoCodigo = 0;
    INSERT INTO CLIENTE (CLNOMECLI, CLTPFJ, CLCPF, CLDTNASC, CLRG, CLDTEMISS, CLRGLOCEMI, CLRGUFEMI, CLNATUCID, CLNATUUF,
                         CLSEXO, CLESTCIV, CLTPRESID, CLTEMPRESID, CLNOMEPAI, CLNOMEMAE, CLCNH, CLNATOCUP, CLEMPRESA,
                         CLDTADMIS, CLCODPROF, CLCARGO, CLCNPJEMP, CLRENDA, CLRENDAOUT, CLNRBENEF, CLESPBENEF, CLMATRINST,
                         CLIDENTMARG, CLIDENTMARG2, CLIDENTMARG3, CLIDENTMARG4, CLCODAVERB, CLMESANOCC, CLEMPRCAPSOC,
                         CLREF1, CLDDDREF1, CLFONEREF1, CLREF2, CLDDDREF2, CLFONEREF2,
                         CLTPCONTA, CLBCONR, CLAGNR, CLCONTA, CLCONTADV, CLTIPOCHAVEPIX, CLCHAVEPIX,
                         CLDTPCONTA, CLDBCONR, CLDAGNR, CLDCONTA, CLDCONTADV,
                         CLCONJNOME, CLCONJCPF, CLCONJRG, CLCONJDTNASC, CLCONJRENDA, CLEMAIL, CLRAMOATIV, CLTIPOINST,
                         CLDTCAD, CLUSUCAD, CLDTALT, CLUSUALT)
    SELECT pNome, CLTPFJ, CLCPF, pDataNascimento, CLRG, CLDTEMISS, CLRGLOCEMI, CLRGUFEMI, CLNATUCID, CLNATUUF,
           CLSEXO, CLESTCIV, CLTPRESID, CLTEMPRESID, CLNOMEPAI, CLNOMEMAE, CLCNH, CLNATOCUP, CLEMPRESA,
           CLDTADMIS, CLCODPROF, CLCARGO, CLCNPJEMP, CLRENDA, CLRENDAOUT, pNumeroBeneficio, CLESPBENEF, pMatriculaInstituidor,
           pIdentificadorMargem, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4, pCodigoAverbacao,
           pMesAnoContraCheque, CLEMPRCAPSOC,
           CLREF1, CLDDDREF1, CLFONEREF1, CLREF2, CLDDDREF2, CLFONEREF2,
           CLTPCONTA, CLBCONR, CLAGNR, CLCONTA, CLCONTADV, CLTIPOCHAVEPIX, CLCHAVEPIX,
           CLDTPCONTA, CLDBCONR, CLDAGNR, CLDCONTA, CLDCONTADV,
           CLCONJNOME, CLCONJCPF, CLCONJRG, CLCONJDTNASC, CLCONJRENDA, CLEMAIL, CLRAMOATIV, CLTIPOINST,
           pDataHora, pUsuario, pDataHora, pUsuario
      FROM CLIENTE
     WHERE CLCODCLI = pCodigoCliente;
    IF ROW_COUNT() > 0 THEN
        SET pNovoCodigo = LAST_INSERT_ID();
        INSERT INTO CLIENTE_ENDERECO (CECODCLI, CETPEND, CECEP, CEEND, CENREND, CECMPLTO, CEBAIRRO, CECIDADE, CEUF, CELATITUDE, CELONGITUDE)
        SELECT pNovoCodigo, CETPEND, CECEP, CEEND, CENREND, CECMPLTO, CEBAIRRO, CECIDADE, CEUF, CELATITUDE, CELONGITUDE
          FROM CLIENTE_ENDERECO WHERE CECODCLI = pCodigoCliente;
        INSERT INTO CLIENTE_TELEFONE (CTCODCLI, CTTPTEL, CTDDD, CTFONE, CTOPERADORA, CTNAOPERTURBE)
        SELECT pNovoCodigo, CTTPTEL, CTDDD, CTFONE, CTOPERADORA, CTNAOPERTURBE
          FROM CLIENTE_TELEFONE WHERE CTCODCLI = pCodigoCliente;
    END IF;
END //

-- BoCliente.CopiarCadastroClienteRetencao: a new customer from the first customer (lowest CRNRSEQ) of a retention
-- proposal, with its address and its residential (1), business (2) and mobile (3) phones. pNovoCodigo = 0 when the
-- retention proposal has no customer.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_RETENCAO_COPIAR_V2(
    IN pNumeroPropostaRetencao INT, IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50),
    IN pUsuario VARCHAR(100), IN pDataHora DATETIME, OUT pNovoCodigo INT)
BEGIN
    DECLARE vSequencial INT;
    SET pNovoCodigo = 0;
    SELECT MIN(CRNRSEQ) INTO vSequencial FROM CLIENTE_RETENCAO WHERE CRNRPROPRT = pNumeroPropostaRetencao;
    IF vSequencial IS NOT NULL THEN
        INSERT INTO CLIENTE (CLNOMECLI, CLTPFJ, CLCPF, CLDTNASC, CLSEXO, CLESTCIV, CLNOMEPAI, CLNOMEMAE, CLNRBENEF,
                             CLIDENTMARG, CLIDENTMARG2, CLIDENTMARG3, CLIDENTMARG4, CLCODAVERB,
                             CLREF1, CLDDDREF1, CLFONEREF1, CLREF2, CLDDDREF2, CLFONEREF2, CLCONJNOME, CLCONJCPF, CLEMAIL,
                             CLDTCAD, CLUSUCAD, CLDTALT, CLUSUALT)
        SELECT CRNOMECLI, 'F', CRCPF, CRDTNASC, CRSEXO, CRESTCIV, CRNOMEPAI, CRNOMEMAE, CRNRMATR,
               pIdentificadorMargem, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4, pCodigoAverbacao,
               CRREF1, CRDDDREF1, CRFONEREF1, CRREF2, CRDDDREF2, CRFONEREF2, CRCONJNOME, CRCONJCPF, CREMAIL,
               pDataHora, pUsuario, pDataHora, pUsuario
          FROM CLIENTE_RETENCAO
         WHERE CRNRPROPRT = pNumeroPropostaRetencao AND CRNRSEQ = vSequencial;
        SET pNovoCodigo = LAST_INSERT_ID();

        INSERT INTO CLIENTE_ENDERECO (CECODCLI, CETPEND, CECEP, CEEND, CENREND, CECMPLTO, CEBAIRRO, CECIDADE, CEUF)
        SELECT pNovoCodigo, RETPEND, RECEP, REEND, RENREND, RECMPLTO, REBAIRRO, RECIDADE, REUF
          FROM CLIENTE_RETENCAO_ENDERECO
         WHERE RENRPROPRT = pNumeroPropostaRetencao AND RENRSEQ = vSequencial;

        INSERT INTO CLIENTE_TELEFONE (CTCODCLI, CTTPTEL, CTDDD, CTFONE)
        SELECT pNovoCodigo, f.TIPO, f.DDD, f.FONE
          FROM (SELECT 1 AS TIPO, CRDDDFIS AS DDD, CRFONEFIS AS FONE FROM CLIENTE_RETENCAO
                 WHERE CRNRPROPRT = pNumeroPropostaRetencao AND CRNRSEQ = vSequencial
                UNION ALL
                SELECT 2, CRDDDCOM, CRFONECOM FROM CLIENTE_RETENCAO
                 WHERE CRNRPROPRT = pNumeroPropostaRetencao AND CRNRSEQ = vSequencial
                UNION ALL
                SELECT 3, CRDDDCEL, CRFONECEL FROM CLIENTE_RETENCAO
                 WHERE CRNRPROPRT = pNumeroPropostaRetencao AND CRNRSEQ = vSequencial) f
         WHERE COALESCE(f.FONE, '') <> '';
    END IF;
END //

-- BoCliente.IncluirHistoricoCliente: a snapshot of the customer as it is now.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_HISTORICO_INCLUIR_V2(IN pCodigoCliente INT, IN pCodigoUsuario INT, IN pDataHora DATETIME)
BEGIN
    INSERT INTO CLIENTE_HISTORICO (CHUSUHIST, CHDTHIST,
                                   CHCODCLI, CHNOMECLI, CHTPFJ, CHCPF, CHDTNASC, CHRG, CHDTEMISS, CHRGLOCEMI,
                                   CHRGUFEMI, CHNATUCID, CHNATUUF, CHSEXO, CHESTCIV, CHTPRESID, CHTEMPRESID,
                                   CHNOMEPAI, CHNOMEMAE, CHCNH, CHNATOCUP, CHEMPRESA, CHDTADMIS, CHCODPROF,
                                   CHCARGO, CHCNPJEMP, CHRENDA, CHRENDAOUT, CHNRBENEF, CHESPBENEF,
                                   CHMATRINST, CHIDENTMARG, CHIDENTMARG2, CHIDENTMARG3, CHIDENTMARG4,
                                   CHCODAVERB, CHMESANOCC, CHREF1, CHDDDREF1, CHFONEREF1, CHREF2, CHDDDREF2,
                                   CHFONEREF2, CHCHAVEEXT, CHIDEXT, CHTPCONTA, CHBCONR, CHAGNR, CHCONTA,
                                   CHCONTADV, CHTIPOCHAVEPIX, CHCHAVEPIX, CHDTPCONTA, CHDBCONR, CHDAGNR,
                                   CHDCONTA, CHDCONTADV, CHCONJNOME, CHCONJCPF, CHCONJRG, CHCONJDTNASC,
                                   CHCONJRENDA, CHEMAIL, CHRAMOATIV, CHTIPOINST, CHDTCAD, CHUSUCAD, CHDTALT,
                                   CHUSUALT)
    SELECT pCodigoUsuario, pDataHora,
           CLCODCLI, CLNOMECLI, CLTPFJ, CLCPF, CLDTNASC, CLRG, CLDTEMISS, CLRGLOCEMI, CLRGUFEMI, CLNATUCID,
           CLNATUUF, CLSEXO, CLESTCIV, CLTPRESID, CLTEMPRESID, CLNOMEPAI, CLNOMEMAE, CLCNH, CLNATOCUP,
           CLEMPRESA, CLDTADMIS, CLCODPROF, CLCARGO, CLCNPJEMP, CLRENDA, CLRENDAOUT, CLNRBENEF, CLESPBENEF,
           CLMATRINST, CLIDENTMARG, CLIDENTMARG2, CLIDENTMARG3, CLIDENTMARG4, CLCODAVERB, CLMESANOCC, CLREF1,
           CLDDDREF1, CLFONEREF1, CLREF2, CLDDDREF2, CLFONEREF2, CLCHAVEEXT, CLIDEXT, CLTPCONTA, CLBCONR,
           CLAGNR, CLCONTA, CLCONTADV, CLTIPOCHAVEPIX, CLCHAVEPIX, CLDTPCONTA, CLDBCONR, CLDAGNR, CLDCONTA,
           CLDCONTADV, CLCONJNOME, CLCONJCPF, CLCONJRG, CLCONJDTNASC, CLCONJRENDA, CLEMAIL, CLRAMOATIV,
           CLTIPOINST, CLDTCAD, CLUSUCAD, CLDTALT, CLUSUALT
      FROM CLIENTE
     WHERE CLCODCLI = pCodigoCliente;
END //

-- BoCliente.ConsultarHistoricoCliente: the newest snapshot first.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_HISTORICO_CONSULTAR_V2(IN pCodigoCliente INT)
BEGIN
    SELECT CHID, CHUSUHIST, CHDTHIST,
           CHCODCLI, CHNOMECLI, CHTPFJ, CHCPF, CHDTNASC, CHRG, CHDTEMISS, CHRGLOCEMI,
           CHRGUFEMI, CHNATUCID, CHNATUUF, CHSEXO, CHESTCIV, CHTPRESID, CHTEMPRESID,
           CHNOMEPAI, CHNOMEMAE, CHCNH, CHNATOCUP, CHEMPRESA, CHDTADMIS, CHCODPROF,
           CHCARGO, CHCNPJEMP, CHRENDA, CHRENDAOUT, CHNRBENEF, CHESPBENEF,
           CHMATRINST, CHIDENTMARG, CHIDENTMARG2, CHIDENTMARG3, CHIDENTMARG4,
           CHCODAVERB, CHMESANOCC, CHREF1, CHDDDREF1, CHFONEREF1, CHREF2, CHDDDREF2,
           CHFONEREF2, CHCHAVEEXT, CHIDEXT, CHTPCONTA, CHBCONR, CHAGNR, CHCONTA,
           CHCONTADV, CHTIPOCHAVEPIX, CHCHAVEPIX, CHDTPCONTA, CHDBCONR, CHDAGNR,
           CHDCONTA, CHDCONTADV, CHCONJNOME, CHCONJCPF, CHCONJRG, CHCONJDTNASC,
           CHCONJRENDA, CHEMAIL, CHRAMOATIV, CHTIPOINST, CHDTCAD, CHUSUCAD, CHDTALT,
           CHUSUALT
      FROM CLIENTE_HISTORICO
     WHERE CHCODCLI = pCodigoCliente
     ORDER BY CHID DESC;
END //

-- BoCliente.ValidarCadastroCliente: records who checked the customer's registration for the proposal, and when.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_CLIENTE_VALIDAR_CADASTRO_V3(IN pCodigoCliente INT, IN pNumeroProposta INT, IN pCodigoUsuario INT, IN pDataHora DATETIME)
BEGIN
    INSERT INTO CLIENTE_VALIDACAO (CVCODCLI, CVNRPROP, CVUSUVAL, CVDTVAL)
    VALUES (pCodigoCliente, pNumeroProposta, pCodigoUsuario, pDataHora);
END //

-- ============================================================================ single fields

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_NOME_V2(IN pCodigoCliente INT, IN pNome VARCHAR(200), IN pUsuario VARCHAR(100), IN pDataHora DATETIME)
BEGIN
    UPDATE CLIENTE SET CLNOMECLI = pNome, CLUSUALT = pUsuario, CLDTALT = pDataHora WHERE CLCODCLI = pCodigoCliente;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_CHAVEEXT(IN pCodigoCliente INT, IN pChaveExterna VARCHAR(100))
BEGIN
    UPDATE CLIENTE SET CLCHAVEEXT = pChaveExterna WHERE CLCODCLI = pCodigoCliente;
END //

-- Named call (@CODCLI, @IDEXT).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_IDEXT(IN CODCLI INT, IN IDEXT VARCHAR(100))
BEGIN
    UPDATE CLIENTE SET CLIDEXT = IDEXT WHERE CLCODCLI = CODCLI;
END //

-- The matricula is the benefit number (CLNRBENEF).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_MATRICULA_V2(IN pCodigoCliente INT, IN pMatricula VARCHAR(30), IN pUsuario VARCHAR(100), IN pDataHora DATETIME)
BEGIN
    UPDATE CLIENTE SET CLNRBENEF = pMatricula, CLUSUALT = pUsuario, CLDTALT = pDataHora WHERE CLCODCLI = pCodigoCliente;
END //

-- pSexo is the letter ConverterSexo writes ('M', 'F', 'N').
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_DADOSBASICOS(
    IN pCodigoCliente INT, IN pNome VARCHAR(200), IN pDataNascimento DATETIME, IN pSexo CHAR(1), IN pNomePai VARCHAR(200),
    IN pNomeMae VARCHAR(200), IN pUsuario VARCHAR(100), IN pDataHora DATETIME)
BEGIN
    UPDATE CLIENTE
       SET CLNOMECLI = pNome, CLDTNASC = pDataNascimento, CLSEXO = pSexo, CLNOMEPAI = pNomePai, CLNOMEMAE = pNomeMae,
           CLUSUALT = pUsuario, CLDTALT = pDataHora
     WHERE CLCODCLI = pCodigoCliente;
END //

-- The digital account has no PIX key of its own: pTipoChavePix / pChavePix are not stored.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_CONTA_DIGITAL_V2(
    IN pCodigoCliente INT, IN pTipoConta INT, IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2), IN pUsuario VARCHAR(100), IN pDataHora DATETIME, IN pTipoChavePix VARCHAR(20), IN pChavePix VARCHAR(100))
BEGIN
    UPDATE CLIENTE
       SET CLDTPCONTA = pTipoConta, CLDBCONR = pBanco, CLDAGNR = pAgencia, CLDCONTA = pConta, CLDCONTADV = pContaDV,
           CLUSUALT = pUsuario, CLDTALT = pDataHora
     WHERE CLCODCLI = pCodigoCliente;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_DADOSBANCARIOS_V2(
    IN pCodigoCliente INT, IN pTipoConta INT, IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2), IN pUsuario VARCHAR(100), IN pDataHora DATETIME, IN pTipoChavePix VARCHAR(20), IN pChavePix VARCHAR(100))
BEGIN
    UPDATE CLIENTE
       SET CLTPCONTA = pTipoConta, CLBCONR = pBanco, CLAGNR = pAgencia, CLCONTA = pConta, CLCONTADV = pContaDV,
           CLTIPOCHAVEPIX = pTipoChavePix, CLCHAVEPIX = pChavePix, CLUSUALT = pUsuario, CLDTALT = pDataHora
     WHERE CLCODCLI = pCodigoCliente;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_IDENTMARGEM(
    IN pCodigoCliente INT, IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50))
BEGIN
    UPDATE CLIENTE
       SET CLIDENTMARG = pIdentificadorMargem, CLIDENTMARG2 = pIdentificadorMargem2, CLIDENTMARG3 = pIdentificadorMargem3,
           CLIDENTMARG4 = pIdentificadorMargem4, CLCODAVERB = pCodigoAverbacao
     WHERE CLCODCLI = pCodigoCliente;
END //

-- BoCliente.AtualizarClienteSAA: the customer data confirmed on an SAA proposal (the proposal number is not stored).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ATUALIZAR_SAA_V5(
    IN pNumeroProposta INT, IN pCodigoCliente INT, IN pNome VARCHAR(200), IN pDataNascimento DATETIME, IN pRG VARCHAR(30),
    IN pNumeroBeneficio VARCHAR(30), IN pIdentificadorMargem VARCHAR(50), IN pIdentificadorMargem2 VARCHAR(50),
    IN pIdentificadorMargem3 VARCHAR(50), IN pIdentificadorMargem4 VARCHAR(50), IN pCodigoAverbacao VARCHAR(50),
    IN pMesAnoContraCheque VARCHAR(10), IN pTipoConta INT, IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20), IN pContaDV VARCHAR(2), IN pUsuario VARCHAR(100), IN pDataHora DATETIME)
BEGIN
    UPDATE CLIENTE
       SET CLNOMECLI = pNome, CLDTNASC = pDataNascimento, CLRG = pRG, CLNRBENEF = pNumeroBeneficio,
           CLIDENTMARG = pIdentificadorMargem, CLIDENTMARG2 = pIdentificadorMargem2, CLIDENTMARG3 = pIdentificadorMargem3,
           CLIDENTMARG4 = pIdentificadorMargem4, CLCODAVERB = pCodigoAverbacao, CLMESANOCC = pMesAnoContraCheque,
           CLTPCONTA = pTipoConta, CLBCONR = pBanco, CLAGNR = pAgencia, CLCONTA = pConta, CLCONTADV = pContaDV,
           CLUSUALT = pUsuario, CLDTALT = pDataHora
     WHERE CLCODCLI = pCodigoCliente;
END //

-- BoCliente.AlterarEnderecoLatLgn: every address of the customer at that CEP and number.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_ENDERECO_ALTERAR_LATLGN(
    IN pCodigoCliente INT, IN pCEP VARCHAR(10), IN pNumero VARCHAR(20), IN pLatitude VARCHAR(30), IN pLongitude VARCHAR(30))
BEGIN
    UPDATE CLIENTE_ENDERECO
       SET CELATITUDE = pLatitude, CELONGITUDE = pLongitude
     WHERE CECODCLI = pCodigoCliente AND CECEP = pCEP AND CENREND = pNumero;
END //

DELIMITER ;
