-- Staff services (KPI): the services that library staff give (kpi_services, types kpi_services_types),
-- each time one was given (kpi_service_histories: the staff login, the patron rdr_readers row or none),
-- and the mobile app's patrons and face-detect visitors. Periods are whole days: p_date_start and
-- p_date_end are inclusive, null is open.

CREATE OR REPLACE FUNCTION public.web_kpi_services_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.kpi_services_types t ORDER BY t.id;
$$;

CREATE OR REPLACE FUNCTION public.mob_kpi_services_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.web_kpi_services_types_get();
$$;

-- The owner's services not marked deleted (p_library_id's, or all libraries when null), searched in
-- the name.
CREATE OR REPLACE FUNCTION public.web_kpi_services_get(p_library_id uuid, p_search_string text, p_owner_id uuid)
RETURNS TABLE (id integer, name text, type_id integer, type_name text, is_auth_required boolean,
               library_id uuid, library_name text)
LANGUAGE sql STABLE AS $$
    SELECT s.id, s.name, s.type_id, t.name, s.is_auth_required, s.library_id, l.name
    FROM public.kpi_services s
    JOIN public.lib_libraries l ON l.id = s.library_id
    LEFT JOIN public.kpi_services_types t ON t.id = s.type_id
    WHERE l.owner_id = p_owner_id AND NOT s.is_deleted
      AND (p_library_id IS NULL OR s.library_id = p_library_id)
      AND (p_search_string IS NULL OR s.name ILIKE '%' || p_search_string || '%')
    ORDER BY s.name, s.id;
$$;

-- The services of library p_library_id that are not marked deleted.
CREATE OR REPLACE FUNCTION public.mob_kpi_services_get(p_library_id uuid)
RETURNS TABLE (id integer, name text, type_id integer, type_name text, is_auth_required boolean,
               library_id uuid, library_name text)
LANGUAGE sql STABLE AS $$
    SELECT s.* FROM public.lib_libraries l CROSS JOIN LATERAL public.web_kpi_services_get(l.id, NULL, l.owner_id) s
    WHERE l.id = p_library_id;
$$;

-- p_id null adds a service, else edits service p_id (a null argument keeps its value; p_is_deleted
-- true marks it deleted), in the libraries of owner p_owner_id only; p_rowscount returns the number
-- of services written.
CREATE OR REPLACE FUNCTION public.web_kpi_service_modify(p_id integer, p_name text, p_type_id integer,
                                                         p_is_auth_required boolean, p_is_deleted boolean,
                                                         p_library_id uuid, p_owner_id uuid, INOUT p_rowscount integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.kpi_services (name, type_id, is_auth_required, is_deleted, library_id)
        SELECT p_name, p_type_id, coalesce(p_is_auth_required, false), coalesce(p_is_deleted, false), l.id
        FROM public.lib_libraries l WHERE l.id = p_library_id AND l.owner_id = p_owner_id;
    ELSE
        UPDATE public.kpi_services
        SET name = coalesce(p_name, name), type_id = coalesce(p_type_id, type_id),
            is_auth_required = coalesce(p_is_auth_required, is_auth_required),
            is_deleted = coalesce(p_is_deleted, is_deleted), library_id = coalesce(p_library_id, library_id)
        WHERE id = p_id AND library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
          AND (p_library_id IS NULL OR p_library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id));
    END IF;
    GET DIAGNOSTICS p_rowscount = ROW_COUNT;
END
$$;

-- The times a service was given, of service p_service_id, of patron p_patron_id or by login
-- p_login_id (the caller names one of them), in the period.
CREATE OR REPLACE FUNCTION public.kpi_service_histories_get(p_service_id integer, p_patron_id integer,
                                                            p_login_id integer, p_date_start timestamp,
                                                            p_date_end timestamp)
RETURNS TABLE (id integer, date_created timestamp, service_id integer, service_name text, login_id integer,
               login text, employee_name text, patron_id integer, patron_name text)
LANGUAGE sql STABLE AS $$
    SELECT h.id, h.date_created, h.service_id, s.name, h.login_id, a.login,
           concat_ws(' ', a.last_name, a.first_name, a.second_name), h.reader_id, r.name
    FROM public.kpi_service_histories h
    JOIN public.kpi_services s ON s.id = h.service_id
    JOIN public.auth_logins a ON a.id = h.login_id
    LEFT JOIN public.rdr_readers r ON r.id = h.reader_id
    WHERE (h.service_id = p_service_id OR h.reader_id = p_patron_id OR h.login_id = p_login_id)
      AND (p_date_start IS NULL OR h.date_created::date >= p_date_start::date)
      AND (p_date_end IS NULL OR h.date_created::date <= p_date_end::date);
$$;

-- The owner's staff logins not deleted, searched in login and name, each with the number of services
-- it gave (at library p_library_id when given).
CREATE OR REPLACE FUNCTION public.web_kpi_eployees_get(p_library_id uuid, p_owner_id uuid, p_search_string text)
RETURNS TABLE (id integer, login text, last_name text, first_name text, second_name text, services_count integer)
LANGUAGE sql STABLE AS $$
    SELECT a.id, a.login, a.last_name, a.first_name, a.second_name,
           (SELECT count(*) FROM public.kpi_service_histories h JOIN public.kpi_services s ON s.id = h.service_id
            WHERE h.login_id = a.id AND (p_library_id IS NULL OR s.library_id = p_library_id))::integer
    FROM public.auth_logins a
    WHERE a.owner_id = p_owner_id AND NOT a.is_deleted
      AND (p_search_string IS NULL
           OR concat_ws(' ', a.login, a.last_name, a.first_name, a.second_name) ILIKE '%' || p_search_string || '%')
    ORDER BY a.login, a.id;
$$;

-- A login's dashboard: per service it gave, how many times in all, today, this week, this month and
-- this year. The web's employee dashboard (web_kpi_services_count_by_employee_get) is this one, for a
-- login of the caller's owner only.
CREATE OR REPLACE FUNCTION public.mob_kpi_dashboard_get(p_login_id integer)
RETURNS TABLE (service_id integer, service_name text, count integer, count_today integer, count_week integer,
               count_month integer, count_year integer)
LANGUAGE sql STABLE AS $$
    SELECT h.service_id, h.service_name, count(*)::integer,
           (count(*) FILTER (WHERE h.date_created >= date_trunc('day', localtimestamp)))::integer,
           (count(*) FILTER (WHERE h.date_created >= date_trunc('week', localtimestamp)))::integer,
           (count(*) FILTER (WHERE h.date_created >= date_trunc('month', localtimestamp)))::integer,
           (count(*) FILTER (WHERE h.date_created >= date_trunc('year', localtimestamp)))::integer
    FROM public.kpi_service_histories_get(NULL, NULL, p_login_id, NULL, NULL) h
    GROUP BY h.service_id, h.service_name
    ORDER BY h.service_name, h.service_id;
$$;

CREATE OR REPLACE FUNCTION public.web_kpi_services_count_by_employee_get(p_login_id integer, p_owner_id uuid)
RETURNS TABLE (service_id integer, service_name text, count integer, count_today integer, count_week integer,
               count_month integer, count_year integer)
LANGUAGE sql STABLE AS $$
    SELECT d.* FROM public.auth_logins a CROSS JOIN LATERAL public.mob_kpi_dashboard_get(a.id) d
    WHERE a.id = p_login_id AND a.owner_id = p_owner_id;
$$;

-- Per service, how many times login p_login_id of owner p_owner_id gave it in the period.
CREATE OR REPLACE FUNCTION public.web_kpi_report_by_employee_get(p_login_id integer, p_owner_id uuid,
                                                                 p_date_start timestamp, p_date_end timestamp)
RETURNS TABLE (service_id integer, service_name text, count integer)
LANGUAGE sql STABLE AS $$
    SELECT h.service_id, h.service_name, count(*)::integer
    FROM public.kpi_service_histories_get(NULL, NULL, p_login_id, p_date_start, p_date_end) h
    JOIN public.auth_logins a ON a.id = h.login_id AND a.owner_id = p_owner_id
    GROUP BY h.service_id, h.service_name
    ORDER BY h.service_name, h.service_id;
$$;

-- Per service of the owner (as web_kpi_services_get lists them), how many times it was given in the
-- period, sorted by result column.
CREATE OR REPLACE FUNCTION public.web_kpi_report_services_get(p_library_id uuid, p_owner_id uuid,
                                                              p_date_start timestamp, p_date_end timestamp,
                                                              p_search_string text, p_sort_id integer,
                                                              p_sort_direction integer)
RETURNS TABLE (service_id integer, service_name text, type_name text, library_name text, count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*
    FROM (SELECT s.id AS service_id, s.name AS service_name, s.type_name, s.library_name,
                 (SELECT count(*) FROM public.kpi_service_histories_get(s.id, NULL, NULL, p_date_start, p_date_end))::integer
                     AS count
          FROM public.web_kpi_services_get(p_library_id, p_search_string, p_owner_id) s) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.service_name)
                  WHEN 3 THEN rank() OVER (ORDER BY r.type_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.library_name)
                  WHEN 5 THEN rank() OVER (ORDER BY r.count)
                  ELSE rank() OVER (ORDER BY r.service_id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.service_id;
$$;

-- Service p_service_id (of owner p_owner_id) per day of the period on which it was given.
CREATE OR REPLACE FUNCTION public.web_kpi_report_by_service_get(p_service_id integer, p_owner_id uuid,
                                                                p_date_start timestamp, p_date_end timestamp)
RETURNS TABLE (date timestamp, count integer)
LANGUAGE sql STABLE AS $$
    SELECT date_trunc('day', h.date_created), count(*)::integer
    FROM public.kpi_service_histories_get(p_service_id, NULL, NULL, p_date_start, p_date_end) h
    JOIN public.kpi_services s ON s.id = h.service_id
    JOIN public.lib_libraries l ON l.id = s.library_id AND l.owner_id = p_owner_id
    GROUP BY 1
    ORDER BY 1;
$$;

-- Each time service p_service_id (of owner p_owner_id) was given in the period, sorted by result
-- column and paged.
CREATE OR REPLACE FUNCTION public.web_kpi_history_by_service_get(p_service_id integer, p_owner_id uuid,
                                                                 p_date_start timestamp, p_date_end timestamp,
                                                                 p_sort_id integer, p_sort_direction integer,
                                                                 p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, date_created timestamp, login_id integer, login text, employee_name text,
               patron_id integer, patron_name text, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT h.id, h.date_created, h.login_id, h.login, h.employee_name, h.patron_id, h.patron_name,
           (count(*) OVER ())::integer
    FROM public.kpi_service_histories_get(p_service_id, NULL, NULL, p_date_start, p_date_end) h
    JOIN public.kpi_services s ON s.id = h.service_id
    JOIN public.lib_libraries l ON l.id = s.library_id AND l.owner_id = p_owner_id
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY h.date_created)
                  WHEN 3 THEN rank() OVER (ORDER BY h.login_id)
                  WHEN 4 THEN rank() OVER (ORDER BY h.login)
                  WHEN 5 THEN rank() OVER (ORDER BY h.employee_name)
                  WHEN 6 THEN rank() OVER (ORDER BY h.patron_id)
                  WHEN 7 THEN rank() OVER (ORDER BY h.patron_name)
                  ELSE rank() OVER (ORDER BY h.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             h.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The services given to patron p_patron_id of owner p_owner_id in the period.
CREATE OR REPLACE FUNCTION public.mob_kpi_patron_history_get(p_owner_id uuid, p_patron_id integer, p_date_start timestamp,
                                                             p_date_end timestamp)
RETURNS TABLE (id integer, date_created timestamp, service_id integer, service_name text, login_id integer,
               login text, employee_name text)
LANGUAGE sql STABLE AS $$
    SELECT h.id, h.date_created, h.service_id, h.service_name, h.login_id, h.login, h.employee_name
    FROM public.kpi_service_histories_get(NULL, p_patron_id, NULL, p_date_start, p_date_end) h
    JOIN public.rdr_readers r ON r.id = h.patron_id AND r.owner_id = p_owner_id
    ORDER BY h.date_created DESC, h.id DESC;
$$;

-- Login p_login_id gave service p_service_id (not deleted) to patron p_patron_id (or to someone
-- unknown, where the service does not require the patron to be identified); the service and the
-- patron are the login's owner's.
CREATE OR REPLACE FUNCTION public.mob_kpi_service_apply(p_login_id integer, p_service_id integer, p_patron_id integer)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.kpi_service_histories (date_created, login_id, reader_id, service_id)
    SELECT localtimestamp, p_login_id, p_patron_id, s.id
    FROM public.kpi_services s
    JOIN public.lib_libraries l ON l.id = s.library_id
    JOIN public.auth_logins a ON a.id = p_login_id AND a.owner_id = l.owner_id
    WHERE s.id = p_service_id AND NOT s.is_deleted AND (p_patron_id IS NOT NULL OR NOT s.is_auth_required)
      AND (p_patron_id IS NULL OR p_patron_id IN (SELECT r.id FROM public.rdr_readers r WHERE r.owner_id = a.owner_id));
$$;

-- The owner's libraries (as the terminals list them).
CREATE OR REPLACE FUNCTION public.mob_kpi_libraries_get(p_owner_id uuid)
RETURNS TABLE (id uuid, name text)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY SELECT * FROM public.it_libraries_get(p_owner_id);
END
$$;

-- The face-detect cameras of the library's recorders.
CREATE OR REPLACE FUNCTION public.mob_kpi_cameras_get(p_library_id uuid)
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.name FROM public.fd_device_cameras_get(p_library_id) c;
$$;

-- The comment of patron p_patron_id of owner p_owner_id.
CREATE OR REPLACE FUNCTION public.mob_kpi_patron_comment_modify(p_owner_id uuid, p_patron_id integer, p_comment text)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.rdr_readers SET comment = p_comment WHERE id = p_patron_id AND owner_id = p_owner_id;
$$;

-- Adds a patron of the owner (through the librarian's patron add) with its comment; p_new_id returns
-- its id.
CREATE OR REPLACE FUNCTION public.mob_kpi_patron_add(p_owner_id uuid, p_name text, p_abis_code text, p_comment text,
                                                     INOUT p_new_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF public.web_lib_reader_modify(1, NULL, p_name, p_abis_code, NULL, NULL, NULL, NULL, p_owner_id) = 0 THEN
        RETURN;
    END IF;
    p_new_id := currval(pg_get_serial_sequence('public.rdr_readers', 'id'))::integer;
    PERFORM public.mob_kpi_patron_comment_modify(p_owner_id, p_new_id, p_comment);
END
$$;

-- The owner's patrons with ABIS code p_abis_code.
CREATE OR REPLACE FUNCTION public.mob_kpi_patron_info_get(p_owner_id uuid, p_abis_code text)
RETURNS TABLE (id integer, name text, abis_code text, comment text, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT r.id, r.name, r.abis_code, r.comment, r.date_created
    FROM public.rdr_readers r
    WHERE r.owner_id = p_owner_id AND r.abis_code = p_abis_code
    ORDER BY r.id;
$$;

-- The visitor photos of the cameras in p_camera_ids (4 bytes an id, big-endian) with an id above
-- p_last_record_id, with the patron recognised, the photo and its values.
CREATE OR REPLACE FUNCTION public.mob_kpi_visitors_get(p_camera_ids bytea, p_last_record_id integer)
RETURNS TABLE (patron_id integer, patron_name text, record_id integer, date_created timestamp, camera_id integer,
               abis_code text, comment text, photo bytea, is_authenticated boolean, is_commented boolean,
               age integer, attraction integer, beard integer, emotion integer, eyes integer, glasses integer,
               mask integer, mouth integer, similarity integer, race integer, sex integer)
LANGUAGE sql STABLE AS $$
    SELECT p.reader_id, r.name, p.id, p.date_created, p.camera_id, r.abis_code, r.comment, p.photo,
           p.reader_id IS NOT NULL, coalesce(r.comment, '') <> '', v.age, v.attraction, v.beard, v.emotion, v.eyes,
           v.glasses, v.mask, v.mouth, v.similarity, v.race, v.sex
    FROM public.fd_visitors_photos p
    LEFT JOIN public.rdr_readers r ON r.id = p.reader_id
    LEFT JOIN public.fd_visitors_values v ON v.visitor_photo_id = p.id
    WHERE p.camera_id IN (SELECT ('x' || encode(substring(p_camera_ids FROM i * 4 + 1 FOR 4), 'hex'))::bit(32)::integer
                          FROM generate_series(0, length(p_camera_ids) / 4 - 1) i)
      AND p.id > coalesce(p_last_record_id, 0)
    ORDER BY p.id;
$$;
