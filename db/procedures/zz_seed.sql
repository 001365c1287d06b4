-- Example rows (database bpoconsig; loaded last by db/setup.sh): the promoter, employer, modality, product and
-- financing table that example/Program.cs simulates with, and the partner parameter rows (Acesso database
-- bpoaceconsig) that ConfigurationService.ConfigureDI reads for Grandino / Solvera / HeadInvest, pointing at
-- stubs/PartnerApis. Fixed codes, INSERT IGNORE: loading twice changes nothing.

-- Promoter 900001 working with employer 900001.
INSERT IGNORE INTO PROMOTORA (PRCODPROM, PRNOMEPROM, PRCNPJ, PRATIVO)
VALUES (900001, 'PROMOTORA EXEMPLO', '11222333000181', 'S');

-- Employer 900001: payroll closes on day 15, instalments due on day 10, no grace; instalment from 50.00 with no
-- maximum; up to 96 months and 5 open contracts per CPF. Layout '0' (none: a public payroll employer).
INSERT IGNORE INTO EMPREGADOR (EMCODEMPR, EMLAYOUT, EMNOMEEMP, EMCNPJ, EMPRCMARG, EMVLRMINPARC, EMVLRMAXPARC,
                               EMDIACORTE, EMDIAVCTO, EMFXCAR, EMCNSMARG, EMRSVMARG, EMTAMMATR, EMQTDOPER,
                               EMPRAZOMAXIMO, EMATIVO, EMDTCAD)
VALUES (900001, '0', 'PREFEITURA EXEMPLO', '44555666000102', 35, 50, 0, 15, 10, 0, 'N', 'N', 10, 5, 96, 'S', NOW());

INSERT IGNORE INTO PROMOTORA_EMPREGADOR (EPCODEMPR, EPCODPROM, EPCNSMARG, EPRSVMARG)
VALUES (900001, 900001, 'N', 'N');

-- Modality 901 (interest base 'CL').
INSERT IGNORE INTO BACK_MODALIDADE (MOCODMOD, MODESCRICAO, MOBASECLCJR)
VALUES (901, 'CREDITO CONSIGNADO EXEMPLO', 'CL');

-- Product 9001: payroll loan (type 1) simulated locally ('IXTEREN' = TipoCalculoSimulacao.LanlaLor), no IOC, no
-- registration fee, ages 18 to under 80, operations from 500.00 to 50000.00, one payment date (PRDIASPAGTO 0).
INSERT IGNORE INTO PRODUTO (PRCODPROD, PRNOMEPROD, PRTPPROD, PRIDADEMIN, PRIDADEMAX, PRVLROPERMIN, PRVLROPERMAX,
                            PRTPCALCSIMU, PRTPIOC, PRFINIOC, PRCODMD, PRTPVLRTC, PRVLRTC, PRDIASPAGTO)
VALUES (9001, 'CONSIGNADO EXEMPLO', 1, 18, 80, 500, 50000, 'IXTEREN', 0, 'N', 901, 'F', 0, 0);

-- Financing table 90001: promoter 900001, employer 900001, new loans (category 1), product 9001, 24 months at 1.80 %
-- a month, calculation type 3 (VlrSol_E_Taxa: the instalment comes from the amount and the rate).
INSERT IGNORE INTO TABELA_FINANCIAMENTO (TFID, TFIDTAB, TFCODPROM, TFCODEMPR, TFCODCAT, TFCODTAB, TFNOMETAB, TFPRAZO,
                                         TFCOEFICIENTE, TFTAXA, TFCODPROD, TFATIVO, TFTPCALC, TFUSUCAD, TFDTCAD,
                                         TFUSUALT, TFDTALT)
VALUES (90001, 0, 900001, 900001, 1, 'EX90001', 'TABELA EXEMPLO 24X 1,80%', 24, 0.0516808, 1.8, 9001, 'S', 3,
        'seed', NOW(), 'seed', NOW());

-- Partner API parameters ("Parâmetros Rotina") in the Acesso database, on the local stub.
INSERT IGNORE INTO bpoaceconsig.PARAMETROSJSON (PJNOME, PJVALOR) VALUES
    ('PRCONSIGAPIGRANDINO', '{"UrlApi":"http://127.0.0.1:5080/grandino","ApiKey":"stub-grandino-key"}'),
    ('PRCONSIGAPISOLVERA', '{"UrlApi":"http://127.0.0.1:5080/solvera","ApiKey":"stub-solvera-key"}'),
    ('PRCONSIGAPIHEADINVEST', '{"UrlApi":"http://127.0.0.1:5080/headinvest","Username":"stub","Password":"stub"}');
