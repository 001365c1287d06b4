-- IXTEREN.Consig.DAL.DispatcherClienteRetencao (database bpoconsig); tables CLIENTE_RETENCAO and
-- CLIENTE_RETENCAO_ENDERECO in db/schema.sql.
DELIMITER //

-- BoClienteRetencao.IncluirClienteRetencao: the next sequential of the retention proposal, returned in pSequencial.
-- pSexo is the letter ConverterSexo writes; pDataNascimento text as yyyy-MM-dd.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_RETENCAO_INCLUIR(
    IN pNumeroPropostaRetencao INT, IN pCPF VARCHAR(20), IN pNomeCliente VARCHAR(200), IN pDataNascimento DATETIME,
    IN pNumeroMatricula VARCHAR(30), IN pSexo CHAR(1), IN pEstadoCivil INT, IN pNomePai VARCHAR(200),
    IN pNomeMae VARCHAR(200), IN pNomeRef1 VARCHAR(200), IN pDDDRef1 VARCHAR(4), IN pFoneRef1 VARCHAR(20),
    IN pNomeRef2 VARCHAR(200), IN pDDDRef2 VARCHAR(4), IN pFoneRef2 VARCHAR(20), IN pNomeConjuge VARCHAR(200),
    IN pCPFConjuge VARCHAR(20), IN pEmail VARCHAR(200), IN pDDDFIS VARCHAR(4), IN pFoneFIS VARCHAR(20),
    IN pDDDCOM VARCHAR(4), IN pFoneCOM VARCHAR(20), IN pDDDCEL VARCHAR(4), IN pFoneCEL VARCHAR(20),
    IN pCodigoUsuario INT, IN pDataCadastro DATETIME, OUT pSequencial INT)
BEGIN
    SELECT COALESCE(MAX(CRNRSEQ), 0) + 1 INTO pSequencial
      FROM CLIENTE_RETENCAO WHERE CRNRPROPRT = pNumeroPropostaRetencao;
    INSERT INTO CLIENTE_RETENCAO (CRNRPROPRT, CRNRSEQ, CRCPF, CRNOMECLI, CRDTNASC, CRNRMATR, CRSEXO, CRESTCIV, CRNOMEPAI,
                                  CRNOMEMAE, CRREF1, CRDDDREF1, CRFONEREF1, CRREF2, CRDDDREF2, CRFONEREF2, CRCONJNOME,
                                  CRCONJCPF, CREMAIL, CRDDDFIS, CRFONEFIS, CRDDDCOM, CRFONECOM, CRDDDCEL, CRFONECEL,
                                  CRUSUCAD, CRDTCAD)
    VALUES (pNumeroPropostaRetencao, pSequencial, pCPF, pNomeCliente, pDataNascimento, pNumeroMatricula, pSexo,
            pEstadoCivil, pNomePai, pNomeMae, pNomeRef1, pDDDRef1, pFoneRef1, pNomeRef2, pDDDRef2, pFoneRef2,
            pNomeConjuge, pCPFConjuge, pEmail, pDDDFIS, pFoneFIS, pDDDCOM, pFoneCOM, pDDDCEL, pFoneCEL,
            pCodigoUsuario, pDataCadastro);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_RETENCAO_ENDERECO_INCLUIR(
    IN pNumeroPropostaRetencao INT, IN pSequencial INT, IN pTipoEndereco INT, IN pCEP VARCHAR(10),
    IN pLogradouro VARCHAR(200), IN pNumero VARCHAR(20), IN pComplemento VARCHAR(100), IN pBairro VARCHAR(100),
    IN pCidade VARCHAR(100), IN pUF VARCHAR(2))
BEGIN
    INSERT INTO CLIENTE_RETENCAO_ENDERECO (RENRPROPRT, RENRSEQ, RETPEND, RECEP, REEND, RENREND, RECMPLTO, REBAIRRO, RECIDADE, REUF)
    VALUES (pNumeroPropostaRetencao, pSequencial, pTipoEndereco, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF);
END //

-- Sequential 0 = every customer of the retention proposal.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_RETENCAO_CONSULTAR(IN pNumeroPropostaRetencao INT, IN pSequencial INT)
BEGIN
    SELECT CRNRPROPRT, CRNRSEQ, CRCPF, CRNOMECLI, CRDTNASC, CRNRMATR, CRSEXO, CRESTCIV, CRNOMEPAI, CRNOMEMAE,
           CRREF1, CRDDDREF1, CRFONEREF1, CRREF2, CRDDDREF2, CRFONEREF2, CRCONJNOME, CRCONJCPF, CREMAIL,
           CRDDDFIS, CRFONEFIS, CRDDDCOM, CRFONECOM, CRDDDCEL, CRFONECEL, CRUSUCAD, CRDTCAD
      FROM CLIENTE_RETENCAO
     WHERE CRNRPROPRT = pNumeroPropostaRetencao AND (pSequencial = 0 OR CRNRSEQ = pSequencial)
     ORDER BY CRNRSEQ;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLIENTE_RETENCAO_ENDERECO_CONSULTAR(IN pNumeroPropostaRetencao INT, IN pSequencial INT)
BEGIN
    SELECT RENRPROPRT, RENRSEQ, RETPEND, RECEP, REEND, RENREND, RECMPLTO, REBAIRRO, RECIDADE, REUF
      FROM CLIENTE_RETENCAO_ENDERECO
     WHERE RENRPROPRT = pNumeroPropostaRetencao AND RENRSEQ = pSequencial
     ORDER BY RETPEND;
END //

DELIMITER ;
